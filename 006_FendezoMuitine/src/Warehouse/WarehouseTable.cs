using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using System.Linq;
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
        /// Code (EORI) of the owner of the consignment, as its EORI picker edits it; empty when
        /// there is none.
        /// </summary>
        public string OwnerCode
        {
            get { return OwnerOfConsignment.EoriNoReference.Value ?? ""; }
            set { OwnerOfConsignment.EoriNoReference.Value = OwnerOfConsignment.EoriNo.Value = value ?? ""; }
        }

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
            var row = LoadFromDatabaseClean(mode) as WarehouseTable;
            if (row != null)
                FillFrom(row, true);
        }

        /// <summary>
        /// A new row is not in its table yet: its edit copy is a copy of it.
        /// </summary>
        public override OrmEntityRowCore LoadFromDatabaseClean(DocumentEngineMode engineMode = DocumentEngineMode.Default)
        {
            return IsNew ? (OrmEntityRowCore)Clone() : base.LoadFromDatabaseClean(engineMode);
        }

        /// <summary>
        /// Copies the values of source (a copy of the row that was edited); with
        /// withDocumentItems also the values of its document items and whether it is stored yet.
        /// </summary>
        public void FillFrom(WarehouseTable source, bool withDocumentItems)
        {
            FillFrom(source);
            if (!withDocumentItems || source == null)
                return;
            IsNew = source.IsNew;
            var items = GetDocumentItems().ToList();
            var values = source.GetDocumentItems().ToList();
            for (int index = 0; index < items.Count && index < values.Count; index++)
                if (items[index].GetType() == values[index].GetType())
                    items[index].ValueObject = values[index].ValueObject;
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
                // Stored at once, so its lines have its id; a new one closed unchanged is marked canceled.
                UpdateDatabase();
                IsNewDocumentCreated = true;
                return true;
            }
            var database = Core.Application.MuitineApplication.Environment.Database;
            var table = database.GetTable(GetType());
            var key = table.IdentityField ?? table.KeyFields.First();
            var row = database.Select(GetType(), new Expression().Eq(key.Name, editArgs.Identity), 1).FirstOrDefault() as WarehouseTable;
            if (row == null)
                return false;
            FillFrom(row, true);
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
