using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Query;

namespace Fendezo.Muitine.Warehouse
{
    public class MsStorageDetailPreviewQuery : WarehouseViewTemplate<MsStorageDetail>
    {
        public MsStorageDetailPreviewQuery()
        {
        }

        public MsStorageDetailPreviewQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }

        protected override string WarehouseIdField => null;

        public override void Initialize()
        {
            // As the release lines' query: the storage lines' fields end in "SD" (HEADIDSD, ...).
            UsePrefix = true;
            Prefix = "SD";
            base.Initialize();
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
            // The head of each line, whose fields end in "SH" after the line's (REFERENCESDSH).
            Items.Add(new QueryViewTemplate<MsStorageHead>(this, "SH", Klevas.Lang.GetString("IvezimoVaztarastis"), "MsStorageHead<<bg>>.ID = MsStorageDetail<<bc>>.HEADID"));
        }
    }
}
