/*
 * Defines two read-only header lists for a BD document: customs offices and D52 guarantees. Each
 * descriptor sets EditType to None, declares its columns, and the guarantee list also says how a
 * new row is created.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdCustomsUiModelListDescriptor : BdHeaderListUiModelDescriptor<BD.HeaderLists.BDHeaderListItem>
    {
        public BdCustomsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {            
        }

        /// <summary>
        /// The single column shows each cell as a document picker built from the cell value; a
        /// value that does not implement IDocumentWithReference is passed as null.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.EditType = ListEditType.None;

            this.Columns.Add(new UiListColumn(LangSys.GetString("Kodas"), nameof(BDHeaderListItem.CustomsOffice), QueryFieldType.Default, 150, false, null, (cell)=> ControlsFactory.GetDocumentPicker(cell.CellValue as IDocumentWithReference, 0, 40, source: null, name: null, isAutoGenerateColumns: false, sortExpression: null)));
            
        }
    }

    public class BdGuaranteeD52UiModelListDescriptor : BdHeaderListUiModelDescriptor<BD.Header.Guarantee>
    {
        public BdGuaranteeD52UiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {            
        }

        protected override void InitializeComponent()
        {
            this.EditType = ListEditType.None;

            this.Columns.Add(new UiListColumn(Lang.GetString("GuaranteeRegistrationNo"), nameof(BD.Header.Guarantee.RegistrationNumber), QueryFieldType.Default, 250));
            this.Columns.Add(new UiListColumn(Lang.GetString("PolicyNo"), nameof(BD.Header.Guarantee.AuthorizationReference), QueryFieldType.Default, 200));
            this.Columns.Add(new UiListColumn(Lang.GetString("ConnectionCode"), nameof(BD.Header.Guarantee.AccCode), QueryFieldType.Default, 120));
        }

        /// <summary>
        /// Unlike the editable guarantee list, the new Guarantee is built without a link to the
        /// document.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new BD.Header.Guarantee();
        }
    }
}
