namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A cell of a list: its row, its column and the value it shows.
	/// </summary>
	public class UiGridCell
	{
		public UiGridCell(UiGridRow row, IUiListColumn column, object cellValue)
		{
			Row = row;
			Column = column;
			CellValue = cellValue;
		}

		public UiGridRow Row { get; private set; }

		public IUiListColumn Column { get; private set; }

		public object CellValue { get; set; }
	}
}
