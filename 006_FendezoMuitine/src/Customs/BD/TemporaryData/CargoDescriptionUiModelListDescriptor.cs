/*
 * Lists cargo description rows as sortable columns bound by field name and edits a row in a
 * separate CargoDescriptionUiModelForm. Each row gets its own edit-mode controller, which the
 * returned form is initialised with.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using System.Collections.Generic;
	using System.Drawing;

	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Orm;
	using Fendezo.Muitine.Core.Document;

	public class CargoDescriptionUiModelListDescriptor : BdTemporaryListUiModelDescriptor<BDTemporaryListItem>
	{
		public CargoDescriptionUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
		{ }

		protected override void InitializeComponent()
		{

			this.EditType = ListEditType.On_Screen_Form;
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("ColumnSeries"), "EilNr", QueryFieldType.Integer, 30) { IsSortable = true });

			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("ItemDescriptionMarking"), "Title", QueryFieldType.Text, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("PlacesCount"), "PrViet", QueryFieldType.Integer, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("PackageType"), "IPakr", QueryFieldType.Text, 150) { IsSortable = true });

			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("DepartureCountryWithNameAndCode"), "Country", QueryFieldType.Text, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("MassBruttoKg"), "Kiekis", QueryFieldType.Decimal, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("ServiceMark"), "MZymos", QueryFieldType.Text, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("KpnKodas"), "PKodas", QueryFieldType.Text, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Preferencijos"), "Prefer", QueryFieldType.Text, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("TaxNorm"), "MNorma", QueryFieldType.Decimal, 150) { IsSortable = true });
			this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("TaxSum"), "MSuma", QueryFieldType.Decimal, 150) { IsSortable = true });
		}
		/// <summary>
		/// The rectangle and columns passed in are not used; the form's layout comes from its own
		/// descriptor.
		/// </summary>
		protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
		{
			var form = new CargoDescriptionUiModelForm();
			form.Initialize(controller, false);
			return form;
		}

		protected override IUiModelController GetController(IOrmDataRow dataRow)
		{
			var controller = new CargoDescriptionUiModelController(this.Factory, dataRow as BDTemporaryListItem);
			controller.IsEditMode = true;
			return controller;
		}
	}
}
