using System.Diagnostics;
using System.IO;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Hands the installation to the update runner (updaterun.exe in SYSTEM\DOWNLOAD): it waits for
    /// this process to end, runs the installer and starts the program again. Its ini file has four
    /// lines: installer, installer arguments, program arguments, program working folder.
    /// </summary>
    public class ClientUpdateRunner : IUpdateRunner
    {
        public const string UpdatesRunnerFile = "updaterun.exe";

        public void Start(MuitineEnvironment environment, string installerFileName)
        {
            var downloadDirectory = environment.DownloadDirectory;
            environment.CheckDirectory(downloadDirectory);

            var runnerFileName = Path.Combine(downloadDirectory, UpdatesRunnerFile);
            var installedRunner = Path.Combine(environment.HomeDirectory, UpdatesRunnerFile);
            if (File.Exists(installedRunner)) File.Copy(installedRunner, runnerFileName, true);
            if (!File.Exists(runnerFileName)) throw new FileNotFoundException(UpdatesRunnerFile, runnerFileName);

            var userArgument = string.IsNullOrWhiteSpace(environment.UserName) ? "" : $"--user=\"{environment.UserName}\"";
            File.WriteAllLines(Path.ChangeExtension(runnerFileName, "ini"), new[]
            {
                installerFileName,
                "",
                userArgument,
                environment.UserDirectory
            });

            var process = new Process
            {
                StartInfo =
                {
                    FileName = runnerFileName,
                    Arguments = Process.GetCurrentProcess().Id.ToString(),
                    WorkingDirectory = downloadDirectory,
                    UseShellExecute = false
                }
            };
            process.Start();
        }
    }
}
