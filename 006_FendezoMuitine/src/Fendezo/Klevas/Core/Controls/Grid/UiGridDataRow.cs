using System.Collections.Generic;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A list row holding its record: an ORM row or a DataRow of a query.
	/// </summary>
	public class UiGridDataRow : UiGridRow
	{
		public UiGridDataRow(int index, object data) : base(index)
		{
			Data = data;
		}

		public object Data { get; set; }

		public RecordStatusFlags StatusFlags { get; set; }

		/// <summary>
		/// The contents the row belongs to.
		/// </summary>
		public UiGridBaseContents Contents { get; set; }

		/// <summary>
		/// The row is among the contents' selected rows.
		/// </summary>
		public bool IsSelected
		{
			get { return Contents != null && Contents.SelectedRows.Contains(this); }
			set
			{
				if (Contents == null || value == IsSelected)
					return;
				if (value)
					Contents.SelectedRows.Add(this);
				else
					Contents.SelectedRows.Remove(this);
			}
		}

		/// <summary>
		/// The row's cells, one for each column of the contents, with the values of the row's data.
		/// </summary>
		public IList<UiGridCell> Cells
		{
			get
			{
				var cells = new List<UiGridCell>();
				if (Contents == null)
					return cells;
				foreach (var column in Contents.Columns)
					cells.Add(new UiGridCell(this, column, UiGridBaseContents.GetCellValue(Data, column.DataSource)));
				return cells;
			}
		}
	}
}
