/*
 * Grid of transit goods rows for a BD document that cannot create, delete, clone or edit records
 * through the list. InitializeComponent builds one controller around a template row made from the
 * document's first good. Each column shows a "...Plain" property and renders its cell with a
 * control for the matching item field. CellMustBeGray shades cells whose backing field is not
 * editable by looking up the property name without "Plain". A direct edit of the currency cell
 * reloads the list, and rows sort by EilNr.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;


using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD;

using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Reflection;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
	public class TransitTaxesUiModelListDescriptor : BdDocumentListUiModelDescriptor<BDHeaderListItem>
	{
		/// <summary>
		/// Tranzito prekiu grido kontroles deskriptorius
		/// </summary>
		/// <param name="document">Dokumentas</param>
		public TransitTaxesUiModelListDescriptor(Core.Document.DocumentGroup document, IOrmActionCollection list) : base(document, list)
		{
			// SortList uses this field, so the list passed in is expected to be a
			// TransitGoodsList.
			transitList = list as TransitGoodsList;
			CanCreateNewRecord = false;
			CanDeleteRecord = false;
			CanDeleteRows = false;
			CanCloneRecord = false;

			EnableMultipleRowsSelection = false;
		}

		private readonly TransitGoodsList transitList;

		/// <summary>
		/// Every cell control comes from the single controller created here. Only columns given a
		/// cell delegate get a bound control; Kodas is a plain link column that opens the TARIC
		/// form.
		/// </summary>
		protected override void InitializeComponent()
		{
			HasTemporaryItem = false;
			GridContents.IgnoreFirstEditableCellSelect = false;


			GridContents.CheckIfColumnIsEditableByItsControl = true;

			GroupTextAlignment = ContentAlignment.TopLeft;
			EditType = ListEditType.ModalDialog;
			CanEditRecord = false;
			IsEditFormModal = true;

			var controller = GetController((GetNewOrmEntityRow() as TransitGoodItem) as IOrmDataRow);
			// Eil. Nr.
			Columns.Add(new UiListColumn(Lang.GetString("NrDot"), nameof(TransitGoodItem.EilNrPlain), QueryFieldType.Text, 30, true, null, cellInfo => GetIntegerBox(controller, GetItem(cellInfo)?.EilNr)) { IsEditable = false, IsReadOnly = true });
			// Kodas
			Columns.Add(new UiListColumn(Lang.GetString("Kodas"), nameof(TransitGoodItem.ShortCode), QueryFieldType.Text, 80) { IsReadOnly = true, IsEditable = false, IsLink = true, LinkAction = KodasLinkAction });
			// TARIC
			Columns.Add(new UiListColumn(Lang.GetString("TARIC"), nameof(TransitGoodItem.TaricPlain), QueryFieldType.Text, 60, cellInfo => GetTextBox(controller, GetItem(cellInfo)?.Taric)) { IsSortable = false });
			// Nacionalinis kodas
			Columns.Add(new UiListColumn(Lang.GetString("NacDot"), nameof(TransitGoodItem.NationalCodePlain), QueryFieldType.Text, 60, cellInfo => GetTextBox(controller, GetItem(cellInfo)?.NationalCode)) { IsSortable = false });
			// Šalis
			Columns.Add(new UiListColumn(Lang.GetString("SalDot"), nameof(TransitGoodItem.CountryPlain), QueryFieldType.Text, 40, cellInfo => GetPicker(controller, GetItem(cellInfo)?.Country)));
			// Matavimo vienetai sąrašas
			Columns.Add(new UiListColumn(Lang.GetString("MeasUnitList"), nameof(TransitGoodItem.MasurementUnitsListLink), QueryFieldType.Text, 80, cellInfo => GetMeasurementUnitsListControl(controller, GetItem(cellInfo)?.Good)));
			// Matavimo vienetai
			Columns.Add(new UiListColumn(Lang.GetString("MatDot"), nameof(TransitGoodItem.MeasurementUnitsPlain), QueryFieldType.Text, 40, cellInfo => GetPicker(controller, GetItem(cellInfo)?.MeasurementUnits)));
			// Kiekis
			Columns.Add(new UiListColumn(Lang.GetString("kiekis"), nameof(TransitGoodItem.QuantityDecimalPlain), QueryFieldType.Double, 100, cellInfo => GetDecimalBox(controller, GetItem(cellInfo)?.QuantityDecimal)) { IsFullWidthColumn = true });
			// Prekės vertė
			Columns.Add(new UiListColumn(Lang.GetString("GoodValue"), nameof(TransitGoodItem.ItemValueDecimalPlain), QueryFieldType.Double, 100, cellInfo => GetDecimalBox(controller, GetItem(cellInfo)?.ItemValueDecimal)) { IsFullWidthColumn = true });
			// Valiuta
			Columns.Add(new UiListColumn(Lang.GetString("Valiuta"), nameof(TransitGoodItem.CurrencyPlain), QueryFieldType.Text, 60, cellInfo => GetPicker(controller, GetItem(cellInfo)?.Currency)));
			// Statistinė vertė
			Columns.Add(new UiListColumn(Lang.GetString("StatisticalValue"), nameof(TransitGoodItem.StatisticalValueDecimalPlain), QueryFieldType.Double, 120, cellInfo => GetDecimalBox(controller, GetItem(cellInfo)?.StatisticalValueDecimal)) { IsFullWidthColumn = true });
		}

		/// <summary>
		/// If the document is not a BDDocument or has no goods, the template row wraps a null good.
		/// </summary>
		protected override OrmEntityRowCore GetNewOrmEntityRow()
		{
			var document = Document as BDDocument;
			var good = document?.Goods?.FirstOrDefault();
			return new TransitGoodItem(good);
		}

		private IUiBindableControl GetTextBox(IUiModelController controllerInterface, IDocument documentItem)
		{
			var c = (controllerInterface as TransitTaxesListUiModelController)?.GetDocumentTextBox(documentItem);
			c.IsEditMode = documentItem.IsEditable;
			return c;
		}

		private IUiBindableControl GetIntegerBox(IUiModelController controllerInterface, IDocument documentItem)
		{
			var c = (controllerInterface as TransitTaxesListUiModelController)?.GetDocumentIntegerTextBox(documentItem);
			c.IsEditMode = documentItem.IsEditable;
			return c;
		}

		private IUiBindableControl GetDecimalBox(IUiModelController controllerInterface, IDocument documentItem)
		{
			var c = (controllerInterface as TransitTaxesListUiModelController)?.GetDocumentNumberTextBox(documentItem);
			c.IsEditMode = documentItem.IsEditable;
			return c;
		}

		private IUiBindableControl GetMeasurementUnitsListControl(IUiModelController controllerInterface, BDGood good)
		{
			var c = (controllerInterface as TransitTaxesListUiModelController);
			return c?.GetMeasurementUnitsListLinkControl(good);
		}

		private IUiBindableControl GetPicker(IUiModelController controllerInterface, IDocumentWithReference documentItem)
		{
			var cs = (controllerInterface as TransitTaxesListUiModelController);
			// A picker is used only for a non-null, editable item; otherwise a text box shows the
			// value read-only.
			var c = documentItem != null && documentItem.IsEditable ? cs?.GetDocumentPicker(documentItem) : cs?.GetDocumentTextBox(documentItem);
			c.IsEditMode = documentItem.IsEditable;
			return c;
		}

		/// <summary>
		/// Returns null when the cell, its row or the row data is missing or of another type.
		/// </summary>
		private TransitGoodItem GetItem(UiGridCell cellInfo) => (cellInfo?.Row as UiGridDataRow)?.Data as TransitGoodItem;

		private void KodasLinkAction(IUiListColumn cell, object data)
		{
			if (data is TransitGoodItem good)
			{
				// Opens the TARIC form for this item's good with a preset search text and default
				// filter.
				var args = new DataSourceEventArgs(good.Good, new Rectangle()) { SearchText = "LITAR", DefaultFilter = "TransitGood" };
				TaricForm.Show(args);
			}
		}

		/// <summary>
		/// The controller starts in edit mode so editable cells accept input directly.
		/// </summary>
		protected override IUiModelController GetController(IOrmDataRow dataRow) => new TransitTaxesListUiModelController(Factory, dataRow as TransitGoodItem) { IsEditMode = true };

		/// <summary>
		/// Sorts ascending by the EilNr value.
		/// </summary>
		protected override void SortList() => transitList.Sort((a, b) => a.EilNr.Value.CompareTo(b.EilNr.Value));

		protected override DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore newRecord) => (newRecord as TransitGoodItem)?.EilNr;

		protected override IUiGridHeaderControl GetGridHeaderControl() => null;

		protected override void OnCellDirectEdit(UiGridCell item)
		{
			base.OnCellDirectEdit(item);
			// Only the currency column triggers a full reload after a direct edit.
			if ((item?.Column?.DataSource ?? "") == nameof(TransitGoodItem.CurrencyPlain)) PerformListDataLoad();
		}

		public override void Initialize(Factory factory)
		{
			base.Initialize(factory);
			IsCellSelectionMode = true;
			// Non-editable cells get a light gray background, and all others keep the default
			// format.
			GridContents.GetCellFormatDelegate = item => CellMustBeGray(item) ? new CellFormat(null, Color.LightGray, null) : new CellFormat(null, null, null);
		}

		private bool CellMustBeGray(object item)
		{
			var good = GetItem(item as UiGridCell);
			var column = (item as UiGridCell)?.Column?.DataSource ?? "";
			// Every "Plain" is stripped, so "CurrencyPlain" maps to Currency, while "ShortCode"
			// and "MasurementUnitsListLink" keep their names.
			var propertyInfo = good.GetType().GetProperty(column.Replace("Plain", ""));
			var doc = propertyInfo.GetValue(good);
			// A cell stays white only when its property value is an IDocument whose IsEditable is
			// true. Any other value, including null, is gray.
			return !((doc as IDocument)?.IsEditable == true);
		}

		public override void OnFormShown()
		{
			base.OnFormShown();
			// Post queues the focus and active-cell change on the UI context, so it runs after the
			// current shown handling finishes.
			Klevas.Core.Application.UiSystem.Context.Post(sender =>
			{
				Control.Focus(true);
				
				Control.ActiveCell = new Point(3, 1);
			}, null);
		}

		protected override Core.Controls.Forms.MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) => null;

		protected override IUiGridHeaderControl GetGridFooterControl() => null;
	}
}
