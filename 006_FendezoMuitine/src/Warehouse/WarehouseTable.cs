using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A row of the warehouse documents (heads and goods lines): the owner of the consignment and
    /// whether it is confirmed.
    /// </summary>
    public abstract class WarehouseTable : MuitineDocumentHead
    {
        public WarehouseTable()
        {
            OwnerOfConsignment = new WarehouseCompany(this, nameof(OwnerOfConsignment));
            IsConfirmed = new DocumentItem<bool>(this, nameof(IsConfirmed));
        }

        public WarehouseCompany OwnerOfConsignment { get; }

        /// <summary>
        /// Code (EORI) of the owner of the consignment.
        /// </summary>
        public string OwnerCode { get; set; }

        public DocumentItem<bool> IsConfirmed { get; }

        /// <summary>
        /// Writes the row to its table.
        /// </summary>
        public void UpdateRecord()
        {
            Save();
        }

        /// <summary>
        /// Reads the row's values again from its table.
        /// </summary>
        public void Reload()
        {
            var row = LoadFromDatabaseClean(mode);
            if (row != null)
                FillFrom(row);
        }

        /// <summary>
        /// A new row for a new document, else the row with the identity of the arguments.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                EnvironmentCore = Core.Application.MuitineApplication.Environment;
                IsNew = true;
                SetDefaultDocumentValues();
                SetNewDocumentValues();
                IsNewDocumentCreated = true;
                return true;
            }
            var database = Core.Application.MuitineApplication.Environment.Database;
            var table = database.GetTable(GetType());
            var key = table.IdentityField ?? System.Linq.Enumerable.FirstOrDefault(table.KeyFields);
            var row = (OrmEntityRowCore)System.Linq.Enumerable.FirstOrDefault(database.Select(GetType(), new Expression().Eq(key.Name, editArgs.Identity), 1));
            if (row == null)
                return false;
            FillFrom(row);
            EnvironmentCore = Core.Application.MuitineApplication.Environment;
            IsNew = false;
            mode = editArgs.Mode;
            return true;
        }

        public override Task ToArchiveAsync()
        {
            return Task.Run(() => Save());
        }
    }
}
