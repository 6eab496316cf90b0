using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// Imports the warehouse data of an old Muitine installation (its folder).
    /// </summary>
    public class WarehouseDataImporter : OldMuitineDataImporter
    {
        public WarehouseDataImporter(ApplicationEnvironmentCore environment, string oldMuitinePath, ILogger logger)
            : base(ImportDataType.None, oldMuitinePath, null, logger)
        {
        }

        /// <summary>
        /// The folder's tables (.dbf) named as the warehouse tables go into them, as the old
        /// program's other data does; the warehouses it adds keep the folder's name
        /// (olddataname), so the folder is imported once.
        /// </summary>
        protected override void RunAction()
        {
            var database = Environment.Database;
            if (database == null)
                throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));

            var known = new OrmEntityRow().GetList<MsWarehouses>(Environment).Select(warehouse => warehouse.Id).ToList();
            ImportFolder(database, OldMuitinePath, GetRowTypes().Where(type => type.Namespace == typeof(MsWarehouses).Namespace), false);
            foreach (var warehouse in new OrmEntityRow().GetList<MsWarehouses>(Environment).Where(warehouse => !known.Contains(warehouse.Id)))
            {
                warehouse.olddataname = Path.GetFileName(OldMuitinePath);
                warehouse.Save();
            }
        }
    }
}
