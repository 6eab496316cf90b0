using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// Imports the data of the old (Visual FoxPro) program. Each table (.dbf) of the old folders
    /// whose name is the table of one of the program's row classes is copied into that table,
    /// column by column of the same name; rows whose key is already there are left as they are.
    /// The archives and the user's registers come from the old program's folder, the EMV data
    /// from the user's folder. ImportToDaysBack above 0 leaves out the archive documents older
    /// than that many days.
    /// </summary>
    public class OldMuitineDataImporter : SimpleDataTaskRunner
    {
        private const string UserDbNamespace = "Fendezo.Muitine.Basic.UserDB";
        private static readonly string[] EmvNamespaces = { "Fendezo.Muitine.Mdas", "Fendezo.Muitine.Emv" };
        private static readonly string[] NotArchiveNamespaces = { "Fendezo.Muitine.Basic", "Fendezo.Muitine.Core", "Fendezo.Klevas", "Fendezo.Framework" };

        public OldMuitineDataImporter(ImportDataType dataType, string oldMuitinePath, string userPath, ILogger logger)
            : base(MuitineApplication.Environment)
        {
            DataType = dataType;
            OldMuitinePath = oldMuitinePath;
            UserPath = userPath;
            Logger = logger;
        }

        public ImportDataType DataType { get; }

        public string OldMuitinePath { get; }

        public string UserPath { get; }

        public int LogWidth { get; set; } = 80;

        /// <summary>
        /// 0 logs the tables and the failed rows; above 0 also the counts of the rows left out.
        /// </summary>
        public int LogLevel { get; set; }

        public int ImportToDaysBack { get; set; }

        protected override void RunAction()
        {
            var database = Environment.Database;
            if (database == null)
                throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));

            var rowTypes = GetRowTypes();
            if (DataType.HasFlag(ImportDataType.Archive))
                ImportFolder(database, OldMuitinePath, rowTypes.Where(IsArchiveType), true);
            if (DataType.HasFlag(ImportDataType.User))
                ImportFolder(database, OldMuitinePath, rowTypes.Where(type => IsInNamespace(type, UserDbNamespace)), false);
            if (DataType.HasFlag(ImportDataType.Emv))
                ImportFolder(database, UserPath, rowTypes.Where(type => EmvNamespaces.Any(name => IsInNamespace(type, name))), false);
            // The old program's parameter tables have no counterpart among the row classes (the
            // parameters are kept as names and values), so they are not taken.
            if (DataType.HasFlag(ImportDataType.Parameters))
                LogMessage($"{Lang.GetString("Parameters")}: {UserPath}", true);
        }

        protected void ImportFolder(DatabaseCore database, string folder, IEnumerable<Type> rowTypes, bool isArchive)
        {
            if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder))
                throw new DirectoryNotFoundException(folder);

            var tables = rowTypes.GroupBy(type => new Table(type).Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
            var files = Directory.GetFiles(folder, "*.dbf").Where(file => tables.ContainsKey(Path.GetFileNameWithoutExtension(file))).OrderBy(file => file).ToList();

            LogHeader(folder);
            for (int i = 0; i < files.Count; i++)
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                var dbf = new OldMuitineDbfTable(files[i]);
                LogBegin(dbf.Name.PadRight(Math.Max(0, LogWidth - 20)), (decimal)i * 100 / files.Count);
                ImportTable(database, dbf, tables[dbf.Name], isArchive);
            }
        }

        private void ImportTable(DatabaseCore database, OldMuitineDbfTable dbf, Type rowType, bool isArchive)
        {
            var table = database.EnsureTable(rowType);
            var keys = table.KeyFields.ToList();
            var fields = table.Fields.Where(field => !field.IsIdentity && dbf.Fields.Any(item => string.Equals(item.Name, field.Name, StringComparison.OrdinalIgnoreCase))).ToList();

            string dateName = null;
            DateTime fromDate = DateTime.MinValue;
            if (isArchive && ImportToDaysBack > 0 && Activator.CreateInstance(rowType) is IDocumentDateNameHolder holder)
            {
                dateName = holder.DocumentDateName;
                fromDate = DateTime.Today.AddDays(-ImportToDaysBack);
            }

            int imported = 0, existing = 0, older = 0, failed = 0;
            foreach (var record in dbf.ReadRecords())
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                if (dateName != null && record.TryGetValue(dateName, out object date) && date is DateTime documentDate && documentDate < fromDate)
                {
                    older++;
                    continue;
                }
                try
                {
                    var row = Activator.CreateInstance(rowType);
                    foreach (var field in fields)
                        field.SetValue(row, record[field.Name]);

                    if (keys.Count > 0 && !keys.Any(key => key.IsIdentity) && Exists(database, rowType, keys, row))
                    {
                        existing++;
                        continue;
                    }
                    database.Save(row, true);
                    imported++;
                }
                catch (Exception ex)
                {
                    failed++;
                    LogMessage($"{dbf.Name}: {ex.Message}", true);
                }
            }

            if (LogLevel > 0)
                LogMessage($"{dbf.Name}: {imported} / {existing} / {older}");
            LogEnd($"{imported}{(failed > 0 ? " / " + failed : "")}");
        }

        private static bool Exists(DatabaseCore database, Type rowType, List<OrmField> keys, object row)
        {
            var filter = new Expression();
            foreach (var key in keys)
                filter.Eq(key.Name, key.GetValue(row));
            return database.Select(rowType, filter, 1).Count > 0;
        }

        /// <summary>
        /// The program's row classes that can be made anew.
        /// </summary>
        protected static List<Type> GetRowTypes()
        {
            return typeof(OldMuitineDataImporter).Assembly.GetTypes()
                .Where(type => type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition
                    && typeof(OrmEntityRowCore).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                .ToList();
        }

        /// <summary>
        /// The documents' rows: those outside the program's own, the registers' and the EMV
        /// namespaces.
        /// </summary>
        private static bool IsArchiveType(Type type)
        {
            return !NotArchiveNamespaces.Any(name => IsInNamespace(type, name)) && !EmvNamespaces.Any(name => IsInNamespace(type, name));
        }

        private static bool IsInNamespace(Type type, string name)
        {
            return type.Namespace != null && (type.Namespace == name || type.Namespace.StartsWith(name + ".", StringComparison.Ordinal));
        }
    }
}
