namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// The stored goods lines as the warehouse print reports read them.
    /// </summary>
    public class StorageDetailQuery : WarehouseViewTemplate<StorageDetail>
    {
        protected override string WarehouseIdField => null;

        protected override void SetKeyInfo()
        {
            // The lines' own table is made first: made from StorageDetail it would lack their columns.
            EnvironmentCore?.Database?.EnsureTable(typeof(MsStorageDetail));
            base.SetKeyInfo();
        }
    }
}
