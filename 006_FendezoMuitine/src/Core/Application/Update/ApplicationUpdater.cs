/*
 * Runs one update job per call, chosen by Mode: checking what needs doing, installing a newer
 * program, running the after-update tasks or replacing the classifier tables. All downloads go
 * through one lazily created downloader and are waited for on the thread pool. Installers and
 * archives are written to the download directory first. CheckUpdates sets Result flags that
 * callers read before choosing the next Mode. ReadServerVersion fills UpdateInfo and
 * FendezoVersion, which the install modes compare with the running version. The installed-version
 * file in the system directory records the version that last finished its after-update tasks, and
 * its absence marks a fresh install.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Core.Application.Updater;
using Fendezo.Muitine.Updates;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// The application updater. The installed program version is compared with the one on the
    /// update source, new versions are downloaded into SYSTEM\DOWNLOAD and installed by the update
    /// runner, and the after-update tasks run once per installed version.
    /// </summary>
    public class ApplicationUpdater : SimpleDataTaskRunner, IApplicationUpdater
    {
        public const string InstalledVersionFileName = "version.installed";
        public const string WhatsNewFileName = "whatsnew.txt";
        public const string InstallerFileName = "update.exe";

        private readonly IUpdateDownloaderFactory downloaderFactory;
        private readonly IUpdateRunner updateRunner;
        private IUpdateDownloader updateDownloader;
        /// <summary>
        /// whatsNew holds the text set by InitializeWhatsNew. showWhatsNewAfterRun is true only
        /// when that text came from the update source, and RunAfterUpdateTasks then saves it and
        /// raises the preview event.
        /// </summary>
        private string whatsNew;
        private bool showWhatsNewAfterRun;

        public ApplicationUpdater(IUpdateDownloaderFactory downloaderFactory, IUpdateRunner updateRunner) : base(MuitineApplication.Environment)
        {
            this.downloaderFactory = downloaderFactory;
            this.updateRunner = updateRunner;
        }

        private MuitineEnvironment MuitineEnvironment => (MuitineEnvironment)Environment;

        public ApplicationUpdaterMode Mode { get; set; }

        public ApplicationUpdaterResult Result { get; private set; }

        public bool IsFreshInstall => !File.Exists(InstalledVersionPath);

        public bool MustCloseApplication { get; private set; }

        public Version FendezoVersion { get; private set; }

        /// <summary>
        /// A null source version counts as not newer. For example, a source at 2.4.0 against a
        /// running 2.3.9 gives true.
        /// </summary>
        public bool HasFendezoNewVersion => FendezoVersion != null && FendezoVersion > MuitineEnvironment.Version;

        public string ClientFileName { get; set; }

        public string Message { get; private set; } = "";

        public UpdateInfo UpdateInfo { get; private set; }

        public UpdateInfo DataInfo { get; private set; }

        /// <summary>
        /// Created on first use and then kept, so the downloader's cached what's-new text survives
        /// between calls and the source it reads from stays fixed after that first use.
        /// </summary>
        public IUpdateDownloader UpdateDownloader => updateDownloader ?? (updateDownloader = downloaderFactory.Create(MuitineEnvironment));

        public event EventHandler<ObjectEventArgs> PreviewWhatsNewFormRequest;
        /// <summary>
        /// Handlers answer by setting the args' SourceObject to a List of SimpleDataTaskRunner; any
        /// other object yields no runners.
        /// </summary>
        public event EventHandler<ObjectEventArgs> AfterUpdateRunnersRequest;
        public event EventHandler<ObjectEventArgs> AfterUserUpdateRunnersRequest;

        private string InstalledVersionPath => Path.Combine(MuitineEnvironment.SystemDirectory, InstalledVersionFileName);

        private string WhatsNewPath => Path.Combine(MuitineEnvironment.SystemDirectory, WhatsNewFileName);

        protected override void RunAction()
        {
            switch (Mode)
            {
                case ApplicationUpdaterMode.Update:
                    CheckUpdates();
                    break;
                case ApplicationUpdaterMode.ReadServerVersion:
                    ReadServerVersion();
                    break;
                case ApplicationUpdaterMode.FreshInstall:
                case ApplicationUpdaterMode.UpdatesAfterInstall:
                    RunAfterUpdateTasks();
                    break;
                // This mode only reports a newer version in Message and installs nothing.
                case ApplicationUpdaterMode.InstallUpdatesServerless:
                    ReadServerVersion();
                    Message = HasFendezoNewVersion
                        ? $"{Lang.GetString("NaujaVersija")} v{FendezoVersion.ToString(3)}"
                        : "";
                    break;
                case ApplicationUpdaterMode.Installation:
                case ApplicationUpdaterMode.InstallUpdates:
                case ApplicationUpdaterMode.NewVersion:
                    ReadServerVersion();
                    // NewVersion installs whatever the source offers even when it is not newer;
                    // Installation and InstallUpdates install only a newer version.
                    if (HasFendezoNewVersion || Mode == ApplicationUpdaterMode.NewVersion) InstallDownloaded();
                    break;
                case ApplicationUpdaterMode.OldVersion:
                case ApplicationUpdaterMode.File:
                    InstallFile(ClientFileName);
                    break;
                case ApplicationUpdaterMode.ClassificationUpdate:
                    UpdateClassification();
                    break;
            }
        }

        private void ReadServerVersion()
        {
            LogBegin(Lang.GetString("AtnaujinimuTikrinimas"), 0);
            UpdateInfo = Wait(UpdateDownloader.GetUpdateInfo);
            FendezoVersion = UpdateInfo?.Version;
            LogEnd(FendezoVersion?.ToString(3) ?? "");
        }

        private void CheckUpdates()
        {
            Result = ApplicationUpdaterResult.None;

            var installedVersion = File.Exists(InstalledVersionPath) ? File.ReadAllText(InstalledVersionPath).Trim() : null;
            if (installedVersion != null && installedVersion != MuitineEnvironment.Version.ToString())
                Result |= ApplicationUpdaterResult.MustRunUpdates;

            ReadServerVersion();
            if (HasFendezoNewVersion) Result |= ApplicationUpdaterResult.MustRunInstallation;

            // Classifier data counts as updated when the source has a version and either none is
            // installed or the source is higher, for example 1.5 over 1.4. A null source version
            // never sets the flag.
            DataInfo = Wait(UpdateDownloader.GetDataInfo);
            var dataVersion = DataInfo?.Version;
            var installedDataVersion = MuitineEnvironment.ClassificationVersion;
            if (dataVersion != null && (installedDataVersion == null || dataVersion > installedDataVersion))
                Result |= ApplicationUpdaterResult.ClassificationUpdated;
        }

        private void RunAfterUpdateTasks()
        {
            // After-update runners come first, then the user ones. Cancellation is checked before
            // each runner starts, so a cancel takes effect between runners, not inside one.
            var runners = new List<SimpleDataTaskRunner>();
            runners.AddRange(RequestRunners(AfterUpdateRunnersRequest));
            runners.AddRange(RequestRunners(AfterUserUpdateRunnersRequest));

            foreach (var runner in runners)
            {
                if (IsCancellationRequested) throw new OperationCanceledException();
                AttachProgressEvents(runner);
                runner.Run();
            }

            // The version is written only after every runner finished. An exception or cancel
            // leaves the old file, so the mismatch that CheckUpdates detects remains.
            MuitineEnvironment.CheckDirectory(MuitineEnvironment.SystemDirectory);
            File.WriteAllText(InstalledVersionPath, MuitineEnvironment.Version.ToString());

            if (showWhatsNewAfterRun)
            {
                if (!string.IsNullOrEmpty(whatsNew)) File.WriteAllText(WhatsNewPath, whatsNew);
                CallPreviewWhatsNewRequest();
            }
        }

        private IEnumerable<SimpleDataTaskRunner> RequestRunners(EventHandler<ObjectEventArgs> request)
        {
            var args = new ObjectEventArgs();
            request?.Invoke(this, args);
            return (args.SourceObject as List<SimpleDataTaskRunner>) ?? new List<SimpleDataTaskRunner>();
        }

        private void InstallDownloaded()
        {
            LogBegin(Lang.GetString("Pakeitimai"), 0);
            // The installer always gets the same file name, so each download overwrites the
            // previous one in the download directory.
            var data = Wait(UpdateDownloader.DownloadInstall);

            var directory = MuitineEnvironment.DownloadDirectory;
            MuitineEnvironment.CheckDirectory(directory);
            var fileName = Path.Combine(directory, InstallerFileName);
            File.WriteAllBytes(fileName, data);

            // The file is added to the old-versions cache under the source version; without a
            // known version it is not cached.
            if (FendezoVersion != null) new OldVersionsCache(MuitineEnvironment).Add(fileName, FendezoVersion);

            InstallFile(fileName);
        }

        private void InstallFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                throw new FileNotFoundException(fileName);

            updateRunner.Start(MuitineEnvironment, fileName);
            MustCloseApplication = true;
            LogEnd(Lang.GetString("Pakeitimai"));
        }

        private void UpdateClassification()
        {
            LogBegin(Lang.GetString("AtnaujinamiKlasifikatoriai"), 0);
            // DataInfo from an earlier CheckUpdates is reused when set, so the archive name and
            // recorded version come from that check.
            if (DataInfo == null) DataInfo = Wait(UpdateDownloader.GetDataInfo);
            var data = Wait(UpdateDownloader.DownloadClassification);

            var directory = MuitineEnvironment.DownloadDirectory;
            MuitineEnvironment.CheckDirectory(directory);
            // Only the name part of DataInfo.FileName is kept, so data/cls.zip becomes cls.zip.
            // Without a name, classification.zip is used.
            var fileName = Path.Combine(directory, string.IsNullOrWhiteSpace(DataInfo?.FileName) ? "classification.zip" : Path.GetFileName(DataInfo.FileName));
            File.WriteAllBytes(fileName, data);

            List<string> files;
            using (var zip = ZipFile.Read(fileName))
            {
                // The entry list is taken before extraction, so the table step sees exactly the
                // files from this archive; existing files are overwritten.
                files = zip.EntryFileNames.Select(name => Path.Combine(MuitineEnvironment.SystemDirectory, name)).ToList();
                zip.ExtractAll(MuitineEnvironment.SystemDirectory, ExtractExistingFileAction.OverwriteSilently);
            }
            ReplaceClassificationRows(files);

            // The classifier version is recorded only after all tables were replaced.
            if (DataInfo?.Version != null) MuitineEnvironment.ClassificationVersion = DataInfo.Version;
            LogEnd(DataInfo?.Version?.ToString() ?? "");
        }

        /// <summary>
        /// Each classifier table (.dbf) of the archive takes the place of the rows of the classifier
        /// table of its name.
        /// </summary>
        private void ReplaceClassificationRows(List<string> files)
        {
            // Candidates are concrete ClassificationOrmEntityRow types with a parameterless
            // constructor, excluding user database rows. Types sharing a table name, compared
            // without case, collapse to the first one found.
            var tables = typeof(ClassificationOrmEntityRow).Assembly.GetTypes()
                .Where(type => !type.IsAbstract && typeof(ClassificationOrmEntityRow).IsAssignableFrom(type) && !typeof(UserDBOrmEntityRow).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                .GroupBy(type => new Table(type).Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
            var database = Environment.Database;
            // Files that are not .dbf, or whose name matches no table, are skipped. For example,
            // RATES.DBF matches a table named rates.
            foreach (var file in files.Where(file => string.Equals(Path.GetExtension(file), ".dbf", StringComparison.OrdinalIgnoreCase) && tables.ContainsKey(Path.GetFileNameWithoutExtension(file))))
            {
                var dbf = new OldMuitineDbfTable(file);
                var rowType = tables[dbf.Name];
                var table = database.EnsureTable(rowType);
                // Only non-identity columns present in the dbf are copied; other columns keep the
                // new row's default values.
                var fields = table.Fields.Where(field => !field.IsIdentity && dbf.Fields.Any(item => string.Equals(item.Name, field.Name, StringComparison.OrdinalIgnoreCase))).ToList();
                // All existing rows are deleted first, so the table ends up holding only the
                // archive's records. A failure while loading leaves just the records saved so far.
                database.ExecuteNonQuery("DELETE FROM " + database.QuoteName(table.Name));
                foreach (var record in dbf.ReadRecords())
                {
                    var row = Activator.CreateInstance(rowType);
                    foreach (var field in fields)
                        field.SetValue(row, record[field.Name]);
                    database.Save(row, true);
                }
                LogMessage(dbf.Name);
            }
        }

        /// <summary>
        /// With fromSource false, the saved text is read and nothing is shown after the run. With
        /// true, the text is downloaded and also copied into UpdateInfo when a version was read.
        /// </summary>
        public async Task InitializeWhatsNew(bool fromSource)
        {
            showWhatsNewAfterRun = fromSource;
            if (!fromSource)
            {
                whatsNew = File.Exists(WhatsNewPath) ? File.ReadAllText(WhatsNewPath) : "";
                return;
            }

            whatsNew = await UpdateDownloader.GetWhatsNew();
            if (UpdateInfo != null) UpdateInfo.WhatsNew = whatsNew;
        }

        public void CallPreviewWhatsNewRequest()
        {
            PreviewWhatsNewFormRequest?.Invoke(this, new ObjectEventArgs(whatsNew));
        }

        /// <summary>
        /// Runs the download off the calling thread: the updater runs on the user interface
        /// thread, which would otherwise wait on its own continuation.
        /// </summary>
        private static T Wait<T>(Func<Task<T>> download)
        {
            // Blocking on Result wraps a failure from the download in an AggregateException.
            return Task.Run(download).Result;
        }
    }
}
