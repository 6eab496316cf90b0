/*
 * Keeps backups as zip files in the backups folder. Create packs every file under the working
 * folder, except the backups folder and, when so set, the EMV folder, and then adds each database
 * table as XML under database/. Restore extracts plain entries over the working folder and loads
 * the database/ entries back into their tables. Delete, Download and Upload only copy or remove
 * zip files, found by their bare file name inside the backups folder.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application.Server;
using Ionic.Zip;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Backup
{
    /// <summary>
    /// Backups of the user's working folder (its SQLite databases and files) as zip files in the
    /// backups folder of the parameters (CoreModule.BackupLocation, by default "backup" in the
    /// working folder). The EMV messages folder is left out when CoreModule.BackupExcludeEmv is set.
    /// The tables of the program's database go into the zip too, one "database/table.xml" each,
    /// and a restore puts their rows back.
    /// </summary>
    public class SqliteBackupsManager : BackupsManager
    {
        /// <summary>
        /// Only .zip files in the backups folder are listed as backups.
        /// </summary>
        private const string FilePattern = "*.zip";
        /// <summary>
        /// On restore, entries whose name starts with this prefix are loaded as tables and all
        /// others are extracted as files; the forward slash is the zip path separator.
        /// </summary>
        private const string DatabaseFolder = "database/";

        public SqliteBackupsManager(MuitineEnvironment environment, ILogger logger) : base(environment, logger)
        {
        }

        /// <summary>
        /// Worked out again on every read, so a changed parameter takes effect on the next call; a
        /// blank setting falls back to "backup" under the working folder.
        /// </summary>
        public string BackupDirectory
        {
            get
            {
                var location = MuitineEnvironment.CoreModule?.BackupLocation?.Value;
                return string.IsNullOrWhiteSpace(location) ? Path.Combine(MuitineEnvironment.WorkDirectory, "backup") : location;
            }
        }

        protected override async Task<List<BackupFileInfo>> GetBackups()
        {
            // The work below is synchronous; awaiting a completed task only gives the method its
            // async form.
            await Task.CompletedTask;
            // A missing folder means no backups yet, not an error.
            if (!Directory.Exists(BackupDirectory)) return new List<BackupFileInfo>();

            // Newest first by last write time.
            return Directory.GetFiles(BackupDirectory, FilePattern)
                .Select(file => GetFileInfo(file))
                .OrderByDescending(item => item.Time)
                .ToList();
        }

        protected override async Task<BackupFileInfo> Create()
        {
            await Task.CompletedTask;
            MuitineEnvironment.CheckDirectory(BackupDirectory);

            // The year-first, local-time stamp makes names sort by time, to the second.
            var fileName = Path.Combine(BackupDirectory, $"muitine-{DateTime.Now:yyyyMMdd-HHmmss}.zip");
            var source = Path.GetFullPath(MuitineEnvironment.WorkDirectory);
            // The backups folder is excluded so that earlier zips are not packed into a new one
            // when that folder lies inside the working folder.
            var excluded = new List<string> { Path.GetFullPath(BackupDirectory) };
            // The EMV folder is left out only when the parameter is true and the EMV module is
            // loaded.
            if (MuitineEnvironment.CoreModule?.BackupExcludeEmv?.Value == true && MuitineEnvironment.EmvModule != null)
                excluded.Add(Path.GetFullPath(MuitineEnvironment.EmvModule.EmvSystemDirectory));

            LogBegin(Lang.GetString("Kopija"), 0);
            using (var zip = new ZipFile())
            {
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    var fullName = Path.GetFullPath(file);
                    // Matching the folder plus a separator skips only files inside it, so a
                    // sibling such as "backup2" that shares the prefix is still packed; case is
                    // ignored.
                    if (excluded.Any(directory => fullName.StartsWith(directory + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))) continue;

                    // The file's folder relative to the working folder keeps the tree inside the
                    // zip; files at the top of the working folder go to the zip root.
                    var relativeDirectory = Path.GetDirectoryName(fullName).Substring(source.Length).TrimStart(Path.DirectorySeparatorChar);
                    zip.AddFile(fullName, relativeDirectory);
                    LogMessage(fullName);
                }
                // Tables are added after the files and before the single Save.
                AddDatabase(zip);
                zip.Save(fileName);
            }
            LogEnd(Path.GetFileName(fileName));

            return GetFileInfo(fileName);
        }

        protected override async Task Restore(BackupFileInfo backup)
        {
            await Task.CompletedTask;
            var fileName = GetBackupFileName(backup);

            LogBegin(Lang.GetString("Atstatyti"), 0);
            using (var zip = ZipFile.Read(fileName))
                foreach (var entry in zip.Entries)
                {
                    // Extracted files replace existing ones without asking, and files that are not
                    // in the backup are left in place.
                    if (entry.FileName.StartsWith(DatabaseFolder))
                        RestoreTable(entry);
                    else
                        entry.Extract(MuitineEnvironment.WorkDirectory, ExtractExistingFileAction.OverwriteSilently);
                }
            LogEnd(backup.Name);
        }

        protected override async Task Delete(BackupFileInfo backup)
        {
            await Task.CompletedTask;
            // GetBackupFileName throws when the file is missing, so deleting a missing backup
            // fails instead of passing silently.
            File.Delete(GetBackupFileName(backup));
            LogMessage(backup.Name);
        }

        protected override async Task Download(BackupFileInfo backup, string fileName)
        {
            await Task.CompletedTask;
            // An existing file at the target is overwritten.
            File.Copy(GetBackupFileName(backup), fileName, true);
            LogMessage(fileName);
        }

        protected override async Task<BackupFileInfo> Upload(string fileName)
        {
            await Task.CompletedTask;
            MuitineEnvironment.CheckDirectory(BackupDirectory);

            // The file must be a zip archive to be kept as a backup.
            using (ZipFile.Read(fileName)) { }

            // The upload keeps its original name, and a backup with that name is replaced.
            var target = Path.Combine(BackupDirectory, Path.GetFileName(fileName));
            File.Copy(fileName, target, true);
            LogMessage(target);
            return GetFileInfo(target);
        }

        private void AddDatabase(ZipFile zip)
        {
            var database = MuitineEnvironment.Database;
            // Without a database the zip holds only files.
            if (database == null) return;

            // Each base table is read whole into memory, one query per table.
            foreach (DataRow name in database.ExecuteDataTable("SELECT table_name FROM information_schema.tables WHERE table_schema = DATABASE() AND table_type = 'BASE TABLE'").Rows)
            {
                var table = database.ExecuteDataTable("SELECT * FROM " + database.QuoteName(name[0].ToString()));
                table.TableName = name[0].ToString();
                using (var stream = new MemoryStream())
                {
                    // The schema is written with the rows, so the restore reads column types and
                    // the table name back from the XML.
                    table.WriteXml(stream, XmlWriteMode.WriteSchema);
                    zip.AddEntry(DatabaseFolder + table.TableName + ".xml", stream.ToArray());
                }
                LogMessage(table.TableName);
            }
        }

        /// <summary>
        /// The table's rows become those of the backup.
        /// </summary>
        private void RestoreTable(ZipEntry entry)
        {
            // The table's name and columns come from the XML, not from the entry name. All current
            // rows are deleted, then each row is inserted with parameters numbered in column
            // order, e.g. columns kodas and pavad give INSERT INTO t (kodas, pavad) VALUES (@p0,
            // @p1). Tables that are not in the backup are left untouched.
            var database = MuitineEnvironment.Database;
            var table = new DataTable();
            using (var stream = new MemoryStream())
            {
                entry.Extract(stream);
                stream.Position = 0;
                table.ReadXml(stream);
            }

            var tableName = database.QuoteName(table.TableName);
            var columns = table.Columns.Cast<DataColumn>().ToList();
            var insert = $"INSERT INTO {tableName} ({string.Join(", ", columns.Select(column => database.QuoteName(column.ColumnName)))}) VALUES ({string.Join(", ", columns.Select((column, i) => "@p" + i))})";
            database.ExecuteNonQuery("DELETE FROM " + tableName);
            foreach (DataRow row in table.Rows)
                database.ExecuteNonQuery(insert, columns.Select((column, i) => database.GetDbParameter("@p" + i, row[column])));
            LogMessage(table.TableName);
        }

        private string GetBackupFileName(BackupFileInfo backup)
        {
            // Only the file-name part of the name is used, so the backup is always looked up in
            // the backups folder; a null backup gives the folder path itself, which File.Exists
            // rejects, so it throws.
            var fileName = Path.Combine(BackupDirectory, Path.GetFileName(backup?.Name ?? ""));
            if (!File.Exists(fileName)) throw new FileNotFoundException(Lang.GetString("FileNotFound", fileName), fileName);
            return fileName;
        }

        private static BackupFileInfo GetFileInfo(string fileName)
        {
            var info = new FileInfo(fileName);
            // Size is in bytes and Time is the file's local last-write time.
            return new BackupFileInfo { Name = info.Name, Time = info.LastWriteTime, Size = info.Length };
        }
    }
}
