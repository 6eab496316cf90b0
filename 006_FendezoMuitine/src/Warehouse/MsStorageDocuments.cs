namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A document a stored consignment came with.
    /// </summary>
    public class MsStorageDocuments : WarehouseTable
    {
        public MsStorageDocuments()
        {
        }
    }
}
