/*
 * Downloads, unpacks and launches external desktop tools on demand, and points the database viewer
 * at the archive database. RunActionAsync calls DownloadApp first. DownloadApp returns early when
 * the executable already exists; otherwise it fetches the zip into the download directory,
 * extracts it and then deletes the zip. RunApp then starts the executable with the command line
 * built by the subclass. Subclasses supply only the zip name, the local folder, the executable
 * name and the arguments. StartProcess reports failures through IsProcessError instead of
 * throwing.
 */
using Fendezo.Framework;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Orm;
using Fendezo.Framework.Core.Utilities;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Resources;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Core.Application.External
{
    public class DbViewerRunner : ExternalApplicationRunner {
        public DbViewerRunner(MuitineEnvironment environment, ILogger logger = null) : base(environment, logger) {
        }

        protected override string DownloadFileName {
            get { return "heidisql.zip"; }
        }

        protected override string ApplicationLocalDirectory {
            get { return "HeidiSql"; }
        }

        protected override string ExecutableName {
            get { return "heidisql.exe"; }
        }

        protected override string GetArguments() {
            // Looks up where the arch_01 table is stored. Both branches cast its connection data
            // to ConnectionPrimaryParameters, so any other parameter type throws
            // InvalidCastException.
            MuitineTableDescriptor table = MuitineEnvironment.GetDatabasePath(typeof(arch_01), true);
            string connection = "";
            // For Sqlite the host is the database file path, quoted so that a path with spaces
            // stays one argument. Every other database type gets host, port, database name and
            // credentials as a server connection.
            if (table.DatabaseType == DatabaseType.Sqlite)
                connection = $@"--nettype=10 --host=""{((ConnectionPrimaryParameters)table.ConnectionData).Database}"" --library=sqlite3.dll --databases=muitine.archive";
            else
                connection = $"--nettype=0 --host={((ConnectionPrimaryParameters)table.ConnectionData).Host} --port={((ConnectionPrimaryParameters)table.ConnectionData).Port} --databases={((ConnectionPrimaryParameters)table.ConnectionData).Database} --user={((ConnectionPrimaryParameters)table.ConnectionData).ServerUser} --password={((ConnectionPrimaryParameters)table.ConnectionData).ServerPassword}";
            return connection;
        }
    }

    /// <summary>
    /// Base for runners that fetch a tool as a zip and run it. The environment is passed to the
    /// base runner together with false.
    /// </summary>
    public abstract class ExternalApplicationRunner : AsyncDataTaskRunner {
        #region Data

        private const string dataAddress = "http://downloads.example/net/data";
        #endregion

        protected abstract string DownloadFileName { get; }
        protected abstract string ApplicationLocalDirectory { get; }
        protected abstract string ExecutableName { get; }
        protected abstract string GetArguments();

        protected MuitineEnvironment MuitineEnvironment { get { return this.Environment as MuitineEnvironment; } }

        public ExternalApplicationRunner(MuitineEnvironment environment, ILogger logger = null) : base(environment, false, logger) {
        }
        #region Kintamieji

        private string outputData = "";
        #endregion

        #region Nustatymai

        /// <summary>
        /// The fixed base address and the subclass's zip name joined by a slash, for example ending
        /// in /heidisql.zip for the viewer.
        /// </summary>
        private string downloadUri {
            get { return dataAddress + "/" + DownloadFileName; }
        }
        #endregion

        /// <summary>
        /// Tools live under SystemDirectory/app/ApplicationLocalDirectory, for example
        /// app/HeidiSql. Whether the executable exists here decides if a download happens.
        /// </summary>
        protected string ApplicationDirectory {
            get { return Path.Combine(MuitineEnvironment.SystemDirectory, "app", ApplicationLocalDirectory); }
        }
        protected override async Task RunActionAsync() {
            LogHeader(Lang.GetString("FirstTimeRunFormCaption"), false);
            #region Parsisiunciam saugojimo dokumentna programa

            // The download and extraction must finish before RunApp, because RunApp starts the
            // executable from the application directory.
            await DownloadApp();
            #endregion
            await RunApp();
        }
        private async Task DownloadApp() {
            // Only the executable's presence is checked; the other files in the folder are not
            // verified.
            if (File.Exists(Path.Combine(ApplicationDirectory, ExecutableName)))
                return;
            string destinationName = Path.Combine(MuitineEnvironment.DownloadDirectory, DownloadFileName);
            try {
                // Clears a leftover zip from an earlier attempt. A failed delete is ignored.
                try {
                    IOExtension.DeleteFile(destinationName);
                }
                catch {
                }
                IOExtension.EnsureDirectory(MuitineEnvironment.DownloadDirectory);
                IOExtension.EnsureDirectory(ApplicationDirectory);
                LogBegin("Downloading from " + downloadUri, 0);
                try {
                    var client = new ProxyWebClient();
                    await client.DownloadFileTaskAsync(downloadUri, destinationName);
                    LogEnd("Ok");
                }
                catch {
                    LogEnd(Lang.GetString("Nepavyko"));
                    throw;
                }
                ExtractApp(destinationName);
            }
            finally {
                // Removes the downloaded zip whether extraction succeeded or not, and swallows any
                // error from the delete.
                try {
                    IOExtension.DeleteFile(destinationName);
                }
                catch { }
            }
        }
        protected void ExtractApp(string destinationName) {
            LogBegin("Extracting zip", 0);
            try {
                // Extracts every entry into the application directory. The using block releases
                // the zip so the finally block can delete it.
                using (Ionic.Zip.ZipFile zip1 = Ionic.Zip.ZipFile.Read(destinationName)) {
                    zip1.ExtractAll(ApplicationDirectory);
                }
                LogEnd("Ok");
            }
            catch {
                LogEnd(Lang.GetString("Nepavyko"));
                throw;
            }
        }

        private async Task RunApp() {
            string arguments = GetArguments();
            // Starts the tool through the shell without waiting, so the task completes once the
            // process is launched, not when the tool closes.
            await StartProcessAsync(Path.Combine(ApplicationDirectory, ExecutableName), arguments, false, null, null, true);
        }
        #region Process running methods

        public bool IsProcessError { get; private set; }
        protected Task<Process> StartProcessAsync(string processName, string arguments,
            bool waitForExit = false, string inputFile = null, Encoding inputFileEncoding = null, bool useShellExecute = false) {
            // Runs StartProcess on a thread-pool thread so the caller is not blocked while the
            // process starts.
            return Task.Run(() => { return StartProcess(processName, arguments, waitForExit, inputFile, inputFileEncoding, useShellExecute); });
        }
        protected Process StartProcess(string processName, string arguments,
            bool waitForExit = false, string inputFile = null, Encoding inputFileEncoding = null, bool useShellExecute = false) {
            Process p = new Process();
            // Reset on every call. It becomes true on a nonzero exit code, which is only read when
            // waiting, or on any exception while starting.
            IsProcessError = false;
            try {
                LogMessage("Executing process " + processName, false);
                outputData = "";
                if (!String.IsNullOrEmpty(inputFile)) {
                    if (!File.Exists(inputFile))
                        throw new Exception("Input file not found.");
                }
                if (inputFileEncoding == null)
                    inputFileEncoding = Encoding.UTF8;
                string directory = Path.GetDirectoryName(processName);
                p.StartInfo.FileName = processName;
                // The working directory is the executable's own folder, so relative paths in the
                // arguments resolve there.
                p.StartInfo.WorkingDirectory = directory;
                p.StartInfo.Arguments = arguments;
                p.Start();
                // When not waiting, the Process is returned still running and its exit code is
                // never read.
                if (waitForExit) {
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        IsProcessError = true;
                    p.Close();
                    LogMessage(outputData, false);
                }
            }
            catch (System.Exception ex) {
                IsProcessError = true;
                LogException(ex);
            }
            // The Process is returned even after a failure, so callers must check IsProcessError.
            return p;
        }

        private void processOutputDataReceived(object sender, DataReceivedEventArgs e) {
            LogMessage(e.Data, false);
        }

        private void processExited(object sender, EventArgs e) {
            LogMessage("Exit", false);
        }

        private void processErrorDataReceived(object sender, DataReceivedEventArgs e) {
            LogMessage(e.Data, false);
        }
        #endregion
    }
}
