namespace Fendezo.Muitine.Warehouse.Lists
{
    public class MsStorageDocumentQuery
    {
    }
}
