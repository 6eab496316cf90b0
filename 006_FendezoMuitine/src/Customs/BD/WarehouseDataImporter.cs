using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// Imports the warehouse data of an old Muitine installation (its folder). The folder holds a
    /// .dbf table for each warehouse table (MsWarehouses, MsStorageHead, MsStorageDetail,
    /// MsStorageDocuments, MsReleaseHead, MsReleaseDetail) with the columns of the same name; a
    /// field name of ten characters, the most a .dbf holds, stands for the column it begins. The
    /// folder becomes a new warehouse (its OldDataName the folder's name) and its consignments
    /// are added to it, their links (HeadId, StorageId) turned to the new rows' identities.
    /// </summary>
    public class WarehouseDataImporter : SimpleDataTaskRunner
    {
        public WarehouseDataImporter(ApplicationEnvironmentCore environment, string oldMuitinePath, ILogger logger)
            : base(environment)
        {
            OldMuitinePath = oldMuitinePath;
            Logger = logger;
        }

        public string OldMuitinePath { get; }

        public int LogWidth { get; set; }

        /// <summary>
        /// 0 logs the tables and the failed rows; above 0 also each table's count of rows.
        /// </summary>
        public int LogLevel { get; set; }

        protected override void RunAction()
        {
            var database = Environment.Database;
            if (database == null)
                throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));
            if (string.IsNullOrWhiteSpace(OldMuitinePath) || !Directory.Exists(OldMuitinePath))
                throw new DirectoryNotFoundException(OldMuitinePath);

            LogHeader(OldMuitinePath);
            // The old folder's warehouse (its first row) when it has one, saved as a new warehouse.
            var warehouse = Import(database, typeof(MsWarehouses), 0, null, row => false).Cast<MsWarehouses>().FirstOrDefault() ?? new MsWarehouses();
            warehouse.OldDataName = Path.GetFileName(OldMuitinePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            if (string.IsNullOrWhiteSpace(warehouse.Name.Value))
                warehouse.Name.Value = warehouse.OldDataName;
            warehouse.IsActive.Value = true;
            database.Save(warehouse, true);
            MsWarehouses.ClearCache();

            var storageHeads = new Dictionary<int, int>();
            var storageDetails = new Dictionary<int, int>();
            var releaseHeads = new Dictionary<int, int>();
            Import(database, typeof(MsStorageHead), 1, storageHeads, row => (((MsHead)row).WarehouseId = warehouse.Id) != 0);
            Import(database, typeof(MsStorageDetail), 2, storageDetails, row => (((MsDetail)row).HeadId = Map(storageHeads, ((MsDetail)row).HeadId)) != 0);
            Import(database, typeof(MsStorageDocuments), 3, null, row => (((MsStorageDocuments)row).HeadId = Map(storageHeads, ((MsStorageDocuments)row).HeadId)) != 0);
            Import(database, typeof(MsReleaseHead), 4, releaseHeads, row => (((MsHead)row).WarehouseId = warehouse.Id) != 0);
            Import(database, typeof(MsReleaseDetail), 5, null, row =>
            {
                var detail = (MsReleaseDetail)row;
                detail.StorageId = Map(storageDetails, detail.StorageId);
                return (detail.HeadId = Map(releaseHeads, detail.HeadId)) != 0;
            });
        }

        /// <summary>
        /// Reads the rows of the folder's table of rowType and saves each that link (which sets its
        /// links) accepts, as a new row; identities keeps each saved row's old identity against its
        /// new one. The rows link refused are returned.
        /// </summary>
        private List<object> Import(DatabaseCore database, Type rowType, int step, Dictionary<int, int> identities, Func<object, bool> link)
        {
            var table = database.EnsureTable(rowType);
            var result = new List<object>();
            var file = Directory.GetFiles(OldMuitinePath, "*.dbf").FirstOrDefault(item => string.Equals(Path.GetFileNameWithoutExtension(item), table.Name, StringComparison.OrdinalIgnoreCase));
            LogBegin(table.Name.PadRight(Math.Max(0, LogWidth - 20)), step * 100m / 6);
            if (file == null)
            {
                LogEnd("0");
                return result;
            }

            var dbf = new OldMuitineDbfTable(file);
            var fields = dbf.Fields.Select(item => new { item.Name, Field = GetField(table, item.Name) }).Where(item => item.Field != null).ToList();
            int imported = 0, failed = 0;
            foreach (var record in dbf.ReadRecords())
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                try
                {
                    var row = Activator.CreateInstance(rowType);
                    foreach (var field in fields)
                        field.Field.SetValue(row, record[field.Name]);
                    var oldIdentity = Convert.ToInt32(table.IdentityField?.GetValue(row) ?? 0);
                    if (!link(row))
                    {
                        result.Add(row);
                        continue;
                    }
                    database.Save(row, true);
                    if (identities != null)
                        identities[oldIdentity] = Convert.ToInt32(table.IdentityField.GetValue(row));
                    imported++;
                }
                catch (Exception ex)
                {
                    failed++;
                    LogMessage($"{table.Name}: {ex.Message}", true);
                }
            }

            if (LogLevel > 0)
                LogMessage($"{table.Name}: {imported} / {result.Count}");
            LogEnd($"{imported}{(failed > 0 ? " / " + failed : "")}");
            return result;
        }

        /// <summary>
        /// The new identity of an old one; 0 for a row the import did not bring (a line of it is
        /// left out).
        /// </summary>
        private static int Map(Dictionary<int, int> identities, int oldIdentity)
        {
            return identities.TryGetValue(oldIdentity, out int identity) ? identity : 0;
        }

        private static OrmField GetField(Table table, string name)
        {
            return table.Fields.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? (name.Length == 10 ? table.Fields.FirstOrDefault(item => item.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase)) : null);
        }
    }
}
