namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// The stored goods lines as the warehouse print reports read them.
    /// </summary>
    public class StorageDetailQuery : WarehouseViewTemplate<StorageDetail>
    {
        protected override string WarehouseIdField => null;
    }
}
