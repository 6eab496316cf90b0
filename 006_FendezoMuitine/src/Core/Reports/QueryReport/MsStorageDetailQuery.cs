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

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // Settings of its own: the consignment's goods list (MsStorageDetailPreviewQuery, of the
            // same row class) saves its columns, keyed ...SD, under the row class's query id.
            QueryId = "StorageDetailArchive";
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            // The consignment's reference leads, as a link to it.
            setting.Columns.Insert(0, new ColumnItem(setting, Fields["REFERENCEPRMSH"], 80));
        }

        protected override void SetOptions()
        {
            base.SetOptions();
            // The links the list opens (MsStorageDetailArchiveListUiModelDescriptor.OnLinkClick): the
            // balance the releases of the line, the reference the line's consignment.
            Fields["BALANCEAMOUNTPR"].IsLink = true;
            Fields["BALANCEAMOUNTPR"].LinkFieldName = "IDPR";
            Fields["REFERENCEPRMSH"].IsLink = true;
            Fields["REFERENCEPRMSH"].LinkFieldName = "HEADIDPR";
        }
    }
}
