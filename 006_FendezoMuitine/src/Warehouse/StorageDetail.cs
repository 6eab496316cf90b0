using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A stored goods line as the sheet of goods prints it.
    /// </summary>
    public class StorageDetail : OrmEntityRow
    {
        public string Id { get; set; }
    }
}
