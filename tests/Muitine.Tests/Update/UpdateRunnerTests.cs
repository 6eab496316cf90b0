/*
 * Runs the updater assembly both as a separate process and in process. The tests check that it
 * starts an installer and then an application from the lines of its ini file, that it refuses a
 * short ini file, and that it copies an extracted update over a home folder before restarting the
 * program there. Each test works in its own temporary root, which Dispose deletes afterwards.
 * Script writes small shell scripts that record their arguments or working folder into files. The
 * tests poll for those files because the started program may still be running after the updater
 * returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using Fendezo.Muitine.Core.Application.Update;
using Xunit;

namespace Muitine.Tests.Update
{
    public class UpdateRunnerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so every test gets its own folder and
        /// no files are shared; the "N" format gives a GUID without hyphens.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "muitine-upd-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // Recursive, so the scripts, logs, copied updater and marker files written under root
            // all go with it.
            Directory.Delete(root, true);
        }

        private string Script(string path, string body)
        {
            // The shebang makes the file runnable by itself, and the trailing newline ends the
            // body's last command.
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // Waits for chmod to finish so the script is executable before the code under test
            // starts it; this needs a chmod command on the path.
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        private (int, string) RunConsole(params string[] iniLines)
        {
            // The updater runs from SYSTEM/DOWNLOAD under root, and the first test later reads the
            // update log from this same folder.
            var download = Directory.CreateDirectory(Path.Combine(root, "SYSTEM", "DOWNLOAD")).FullName;
            var exe = Path.Combine(download, "updaterun.exe");
            // The assembly holding ProcessRunner is copied as updaterun.exe, and the ini file
            // takes the same base name beside it, updaterun.ini.
            File.Copy(typeof(ProcessRunner).Assembly.Location, exe);
            File.WriteAllLines(Path.ChangeExtension(exe, "ini"), iniLines);
            // Started under mono with the arguments 0 and CONSOLE; both streams are redirected so
            // their text can be searched.
            var process = Process.Start(new ProcessStartInfo("mono", exe + " 0 CONSOLE") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Both streams are joined, so a message asserted below may come from either one.
            string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }

        [Fact]
        public void ConsoleModeRunsInstallerThenApplicationAndLogsEachStep()
        {
            var installer = Script(Path.Combine(root, "install.sh"), "echo \"$1\" > " + Path.Combine(root, "installed.txt"));
            var application = Script(Path.Combine(root, "app.sh"), "pwd > " + Path.Combine(root, "started.txt"));

            // The ini lines, in order, are: the installer path, its argument ("fresh", which
            // reaches the script as $1), the application after a CONSOLE prefix, and the folder it
            // should start in.
            var (exitCode, output) = RunConsole(installer, "fresh", "CONSOLE " + application, root);

            Assert.Equal(0, exitCode);
            Assert.Equal("fresh", File.ReadAllText(Path.Combine(root, "installed.txt")).Trim());
            // Up to 50 polls of 100 ms, about five seconds, because the application may still be
            // starting after the updater exits.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(root, "started.txt")); i++) System.Threading.Thread.Sleep(100);
            // pwd recorded the working folder, so this shows that the fourth ini line became the
            // application's working directory.
            Assert.Equal(root, File.ReadAllText(Path.Combine(root, "started.txt")).Trim());
            var log = File.ReadAllText(Path.Combine(root, "SYSTEM", "DOWNLOAD", "muitine.update.log"));
            Assert.Contains("Running installer. " + installer + " fresh...", log);
            Assert.Contains("App=" + application, log);
            Assert.Contains("Running installer", output);
        }

        [Fact]
        public void ConsoleModeStopsOnAnIniFileOfFewerThanFourLines()
        {
            // Only two lines, fewer than the four the first test passes, so the runner should stop
            // before reaching the installer step.
            var (exitCode, output) = RunConsole("update.exe", "/S");

            Assert.NotEqual(0, exitCode);
            Assert.Contains("Invalid initialization file", output);
            Assert.DoesNotContain("Running installer", output);
        }

        /// <summary>
        /// The only change is the home path, so Run works on the test's root instead of a real home
        /// folder.
        /// </summary>
        private class TestUpdateProcessRunner : UpdateProcessRunner
        {
            /// <summary>
            /// ThreadStatic gives each thread its own value, so it must be set on the thread that
            /// calls Run; tests on other threads do not see it.
            /// </summary>
            [ThreadStatic] public static string Home;
            public TestUpdateProcessRunner() : base(0) { }
            protected override string GetHomePath() => Home;
        }

        [Fact]
        public void ExtractedUpdateIsCopiedOverHomeAndApplicationRestartedForItsUser()
        {
            // Creating Extract/cfg also creates Extract, and Parent returns that Extract folder:
            // the extracted update that should land on home.
            var extract = Directory.CreateDirectory(Path.Combine(root, "SYSTEM", "DOWNLOAD", "Extract", "cfg")).Parent.FullName;
            Directory.CreateDirectory(Path.Combine(root, "log"));
            // The user name contains quotes, so the restarted program's --user argument shows
            // whether they come through unchanged.
            File.WriteAllText(Path.Combine(extract, "version.info.xml"), "<VersionInfo><Version>2</Version><User>Jonas \"J\"</User></VersionInfo>");
            File.WriteAllText(Path.Combine(extract, "cfg", "new.txt"), "new");
            // A script at the program path the runner should restart, which writes its first two
            // arguments joined by a bar.
            Script(Path.Combine(root, "muitine.exe"), "echo \"$1|$2\" > " + Path.Combine(root, "started.txt"));
            TestUpdateProcessRunner.Home = root;

            new TestUpdateProcessRunner().Run();

            Assert.Equal("new", File.ReadAllText(Path.Combine(root, "cfg", "new.txt")));
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(root, "started.txt")); i++) System.Threading.Thread.Sleep(100);
            // Expects --user with the name from version.info.xml, quotes kept, followed by a
            // --checksum argument.
            Assert.Equal("--user=Jonas \"J\"|--checksum=5CAN", File.ReadAllText(Path.Combine(root, "started.txt")).Trim());
            Assert.Contains("File \"new.txt\"", File.ReadAllText(Path.Combine(root, "log", "updaterunner.log")));
        }
    }
}
