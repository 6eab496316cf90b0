/*
 * Editable guarantee list for a BD document, whose total column header includes the currency code
 * passed to the constructor. Columns bind to raw field names, sorting is off on all of them, and
 * new rows are linked to the document.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Bd
{
	public class BdGuaranteeUiModelListDescriptor : BdHeaderListUiModelDescriptor<Guarantee>
	{
		/// <summary>
		/// Used only when columns are built, so changing the currency afterwards does not update
		/// the header.
		/// </summary>
		string currencyCode = "";
		public BdGuaranteeUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, string currencyCode) : base(document, list, null)
		{
			this.currencyCode = currencyCode;
		}

		/// <summary>
		/// TemplateSelector edit type, unlike the None used by the other header lists.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.EditType = ListEditType.TemplateSelector;

			this.Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "GKODAS", QueryFieldType.Default, 50){ IsSortable = false});
			this.Columns.Add(new UiListColumn(Lang.GetString("PostponeDocumentNo"), "GNUMER", QueryFieldType.Default, 350){ IsSortable = false});
			this.Columns.Add(new UiListColumn(Lang.GetString("ConnectionCode"), "FAEOSTAT", QueryFieldType.Default, 50){ IsSortable = false});
			this.Columns.Add(new UiListColumn(Lang.GetString("GuaranteeTotal", currencyCode), "GSUMA", QueryFieldType.Money, 100) { IsSortable = false});
		}

		protected override OrmEntityRowCore GetNewOrmEntityRow()
		{
			// The new guarantee is created with the current Document, unlike the D52 list.
			return new BD.Header.Guarantee(Document);
		}
	}
}
