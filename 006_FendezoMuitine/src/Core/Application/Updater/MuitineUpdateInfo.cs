/*
 * Holds what the updater dialog shows: where to install from and the version, date and what's-new
 * text of the candidate, or an error. Each Fill method first clears the previous result and then
 * fills it from a downloaded description, an installer file or an exception, so the last call
 * alone decides. IsValidUpdate needs a version and no error, and ToMultiline renders either the
 * error or the version lines.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Updates;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Updater
{
    /// <summary>
    /// What the updater screen shows: the chosen source (internet, an earlier version or a file)
    /// and what is known about the update found there.
    /// </summary>
    public class MuitineUpdateInfo : OrmEntityRow
    {
        /// <summary>
        /// Defaults to the NewVersion mode, in which the updater downloads and installs from the
        /// update source.
        /// </summary>
        public ApplicationUpdaterMode UpdateLocation { get; set; } = ApplicationUpdaterMode.NewVersion;

        public string UpdateFileName { get; set; } = "";

        public OldVersionsCacheItem CacheItem { get; set; }

        public Version Version { get; private set; }

        public DateTime? Date { get; private set; }

        public string WhatsNew { get; private set; } = "";

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// True when an update was found and it can be installed.
        /// </summary>
        public bool IsValidUpdate => string.IsNullOrEmpty(ErrorMessage) && Version != null;

        public async Task FillByDownloaded(UpdateInfo info)
        {
            // These methods await an already completed task, so they finish synchronously.
            await Task.CompletedTask;
            Clear();
            if (info?.Version == null)
            {
                ErrorMessage = Lang.GetString("AtnaujinimuNerasta");
                return;
            }
            // Only a strictly newer version is accepted; 2.4.0 found while running 2.4.0 gives the
            // latest-version message. With no running version known, any version passes.
            if (MuitineApplication.Environment?.Version != null && info.Version <= MuitineApplication.Environment.Version)
            {
                ErrorMessage = Lang.GetString("JusNaudojatesNaujausiaVersija");
                return;
            }

            Version = info.Version;
            Date = info.Date;
            WhatsNew = info.WhatsNew ?? "";
        }

        /// <summary>
        /// Reads the version of an installer file.
        /// </summary>
        public async Task FillByFile(string fileName)
        {
            await Task.CompletedTask;
            Clear();
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                ErrorMessage = Lang.GetString("FailasNerastas") + " " + fileName;
                return;
            }

            var versionInfo = FileVersionInfo.GetVersionInfo(fileName);
            // The file version is preferred and the product version is the fallback. Text that
            // Version.TryParse cannot read, such as 1.2.3 beta, leaves Version null and sets the
            // invalid-file error.
            Version.TryParse(versionInfo.FileVersion ?? versionInfo.ProductVersion ?? "", out Version version);
            Version = version;
            Date = File.GetLastWriteTime(fileName);
            if (Version == null) ErrorMessage = Lang.GetString("NeteisingasFailas") + " " + fileName;
        }

        public async Task FillByException(Exception exception)
        {
            await Task.CompletedTask;
            Clear();
            ErrorMessage = exception.Message;
        }

        public string ToMultiline()
        {
            // An error replaces all other lines; versions are shown with three components.
            if (!string.IsNullOrEmpty(ErrorMessage)) return ErrorMessage;

            var text = new StringBuilder();
            var current = MuitineApplication.Environment?.Version;
            if (current != null) text.AppendLine($"{Lang.GetString("DabartineVersija")}: {current.ToString(3)}");
            if (Version != null) text.AppendLine($"{Lang.GetString("NaujaVersija")}: {Version.ToString(3)}");
            if (Date != null) text.AppendLine($"{Lang.GetString("Data")}: {Date.Value.ToShortDateString()}");
            return text.ToString();
        }

        private void Clear()
        {
            Version = null;
            Date = null;
            WhatsNew = "";
            ErrorMessage = null;
        }
    }
}
