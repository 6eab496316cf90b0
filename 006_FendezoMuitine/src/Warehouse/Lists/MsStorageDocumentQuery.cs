namespace Fendezo.Muitine.Warehouse.Lists
{
    /// <summary>
    /// The archive list of the documents stored consignments came with.
    /// </summary>
    public class MsStorageDocumentQuery : WarehouseViewTemplate<MsStorageDocuments>
    {
        protected override string WarehouseIdField => null;
    }
}
