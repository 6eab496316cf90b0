using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// The list of the user's warehouses.
    /// </summary>
    public class WarehousesQuery : QueryViewTemplate<MsWarehouses>
    {
        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            QueryId = "WAREHOUSES";
        }
    }
}
