/*
 * Runs one backup operation per run, chosen by Mode, and leaves its outcome in Result. The caller
 * sets Mode and the inputs that mode reads, SourceFileInfo or ExternalFileName, before running.
 * RunActionAsync sends the call to one abstract storage method, and a subclass decides where and
 * how backups are kept. A failure marks Result as an error and is then rethrown, so the caller
 * gets both the status and the exception.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Document;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Backup
{
    /// <summary>
    /// Makes, lists, restores, deletes, exports and imports backups of the program's data; a
    /// subclass says where the backups are kept.
    /// </summary>
    public abstract class BackupsManager : AsyncDataTaskRunner
    {
        protected BackupsManager(MuitineEnvironment environment, ILogger logger) : base(environment, false, logger)
        {
        }

        protected MuitineEnvironment MuitineEnvironment => (MuitineEnvironment)Environment;

        /// <summary>
        /// Read only when a run starts; changing it during a run has no effect on that run.
        /// </summary>
        public BackupsManagerMode Mode { get; set; }

        /// <summary>
        /// The backup a Restore, Delete or Download works on.
        /// </summary>
        public BackupFileInfo SourceFileInfo { get; set; }

        /// <summary>
        /// The file outside the backups folder a Download writes or an Upload reads.
        /// </summary>
        public string ExternalFileName { get; set; }

        /// <summary>
        /// Replaced at the start of every run, so a reference taken before a run keeps the old
        /// result.
        /// </summary>
        public BackupsManagerResult Result { get; private set; } = new BackupsManagerResult();

        protected override async Task RunActionAsync()
        {
            Result = new BackupsManagerResult();
            try
            {
                // A Mode not handled here does nothing and leaves the fresh, empty result.
                switch (Mode)
                {
                    // Only this mode fills List; the other modes set FileInfo or nothing.
                    case BackupsManagerMode.GetBackupFileInfo:
                        Result.List = await GetBackups();
                        break;
                    case BackupsManagerMode.Create:
                        Result.FileInfo = await Create();
                        break;
                    // Restore and Download make no new file, so they report back the backup they
                    // were given.
                    case BackupsManagerMode.Restore:
                        await Restore(SourceFileInfo);
                        Result.FileInfo = SourceFileInfo;
                        break;
                    // Delete leaves FileInfo unset, because the backup no longer exists.
                    case BackupsManagerMode.Delete:
                        await Delete(SourceFileInfo);
                        break;
                    case BackupsManagerMode.Download:
                        await Download(SourceFileInfo, ExternalFileName);
                        Result.FileInfo = SourceFileInfo;
                        break;
                    case BackupsManagerMode.Upload:
                        Result.FileInfo = await Upload(ExternalFileName);
                        break;
                }
            }
            catch (Exception)
            {
                // The status is set before the bare throw, which keeps the original stack trace.
                Result.Status = ValidationStatus.Error;
                throw;
            }
        }

        /// <summary>
        /// Each method below serves exactly one Mode; the BackupFileInfo they return goes straight
        /// into Result.
        /// </summary>
        protected abstract Task<List<BackupFileInfo>> GetBackups();

        protected abstract Task<BackupFileInfo> Create();

        protected abstract Task Restore(BackupFileInfo backup);

        protected abstract Task Delete(BackupFileInfo backup);

        protected abstract Task Download(BackupFileInfo backup, string fileName);

        protected abstract Task<BackupFileInfo> Upload(string fileName);
    }
}
