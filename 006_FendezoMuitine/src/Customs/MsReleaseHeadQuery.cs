using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs
{
    public class MsReleaseHeadQuery : WarehouseViewTemplate<MsReleaseHead>
    {
        protected override string WarehouseIdField => null;
    }
}
