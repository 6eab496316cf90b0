namespace Fendezo.Muitine.Warehouse.Print
{
    public class StorageDetailQuery
    {
    }
}
