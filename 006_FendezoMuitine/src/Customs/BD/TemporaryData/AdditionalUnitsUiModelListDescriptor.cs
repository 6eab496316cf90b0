/*
 * Describes an in-place editable list of SupplementaryUnit rows with an optional untitled title
 * column, an amount column and a units column. New rows come from GetNewOrmEntityRow, get the base
 * defaults, and are then flagged to always validate.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Orm;
	using Fendezo.Muitine.Core.Document;

	public class AdditionalUnitsUiModelListDescriptor : BdTemporaryListUiModelDescriptor<SupplementaryUnit>
	{
		private bool ignoreTitleColumn;
		public AdditionalUnitsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, bool ignoreTitleColumn = false) : base(document, list, null)
		{
			this.ignoreTitleColumn = ignoreTitleColumn;
		}

		protected override void InitializeComponent()
		{
			this.EditType = ListEditType.On_Coulumn_Click;
			if (!ignoreTitleColumn) this.Columns.Add(new UiListColumn( "", "Title2", QueryFieldType.Text, 150) { IsSortable = false });
			this.Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("kiekis"), "Amount", QueryFieldType.Decimal, 150) { IsSortable = false, DecimalsCount = 5 });
			this.Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("QuantityUnits"), "Units", QueryFieldType.Text, 70) { IsSortable = false });
		}
		
		/// <summary>
		/// Replaces the base EilNr sort with nothing, so rows keep the order of the underlying
		/// list.
		/// </summary>
		protected override void SortList() { }
		protected override void SetNewRowValues(OrmEntityRowCore newRecord)
		{
			base.SetNewRowValues(newRecord);
			(newRecord as BDTemporaryListItem).AlwaysPerformValidation = true;
		}

		protected override OrmEntityRowCore GetNewOrmEntityRow() => new SupplementaryUnit(this.Document);
	}
}
