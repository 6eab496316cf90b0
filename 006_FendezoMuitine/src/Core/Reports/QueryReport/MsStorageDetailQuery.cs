using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The archive list of the stored goods lines.
    /// </summary>
    public class MsStorageDetailQuery : WarehouseViewTemplate<MsStorageDetail>
    {
        protected override string WarehouseIdField => null;
    }
}
