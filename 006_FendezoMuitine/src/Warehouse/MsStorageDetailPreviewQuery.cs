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
            // The owner of the line, whether something of it is left to release, and whether it is
            // kept out of reports (no line is), as the release pick list filters them.
            Items.Add(new TemplateField(this, "OWNERNAME<<bg>>", "MsStorageDetail<<bg>>.OwnerCode", Klevas.Lang.GetString("Savininkas")));
            Items.Add(new TemplateField(this, "CANRELEASE<<bg>>", "(MsStorageDetail<<bg>>.LeftToReleaseAmount > 0)", Klevas.Lang.GetString("CanRelease"), Klevas.Core.Controls.QueryFieldType.Bool));
            Items.Add(new TemplateField(this, "SKIPREPORT<<bg>>", "0", Klevas.Lang.GetString("SkipReport"), Klevas.Core.Controls.QueryFieldType.Bool));
            // The head of each line, whose fields end in "SH" after the line's (REFERENCESDSH).
            Items.Add(new QueryViewTemplate<MsStorageHead>(this, "SH", Klevas.Lang.GetString("IvezimoVaztarastis"), "MsStorageHead<<bg>>.ID = MsStorageDetail<<bc>>.HEADID"));
        }

        protected override void SetOptions()
        {
            base.SetOptions();
            // The balance's link (MsStorageDetailListForPreviewUiModelDescriptor) opens the
            // releases of the line whose id sits in IDSD.
            Fields["BALANCEAMOUNTSD"].LinkFieldName = "IDSD";
        }
    }
}
