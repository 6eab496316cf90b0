using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The archive list of the stored goods lines: fields take the PR suffix, and the entry
    /// waybill's fields joined with prefix MSH end in PRMSH.
    /// </summary>
    public class MsStorageDetailQuery : WarehouseViewTemplate<MsStorageDetail>
    {
        protected override string WarehouseIdField => null;

        public override void Initialize()
        {
            UsePrefix = true;
            Prefix = "PR";
            base.Initialize();
        }

        protected override void FullItems()
        {
            base.FullItems();
            Items.Add(new QueryViewTemplate<MsStorageHead>(this, "MSH", Lang.GetString("IvezimoVaztarastis"), "MsStorageHead<<bg>>.ID = MsStorageDetail<<bc>>.HEADID"));
        }
    }
}
