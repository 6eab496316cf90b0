using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The control that draws a list: it shows the rows of its contents, keeps the selection in
	/// the contents, and raises Pick when a record is chosen (double click or Enter).
	/// </summary>
	public interface IUiList : IUiControl
	{
		/// <summary>
		/// The columns, rows and selection the control shows.
		/// </summary>
		UiGridBaseContents Contents { get; set; }

		bool CanResizeColumns { get; set; }
		bool CanReorderRows { get; set; }
		bool CanReorderColumns { get; set; }
		bool ReadOnly { get; set; }
		bool HideSelection { get; set; }
		bool WordWrap { get; set; }

		/// <summary>
		/// The current cell as (column, row).
		/// </summary>
		Point ActiveCell { get; set; }

		/// <summary>
		/// The record of the selected row.
		/// </summary>
		object SelectedObject { get; set; }

		void SetSelectedObject(object data);

		/// <summary>
		/// Makes the rows the control shows selected agree with the contents' selection.
		/// </summary>
		void CheckSelectedRows();

		/// <summary>
		/// Raises Pick for the selected row.
		/// </summary>
		void PerformPick();

		/// <summary>
		/// Shows the rows again from the contents (row count, cells and the controls in cells).
		/// </summary>
		void PerformRefreshControls();

		/// <summary>
		/// Gives the list the focus; with force the window holding it is activated first.
		/// </summary>
		bool Focus(bool force);

		int GetRowsHeight();
		int GetColumnsWidth();

		event EventHandler<PickEventArgs> Pick;
		/// <summary>
		/// A cell's value was edited in place.
		/// </summary>
		event Action<UiGridCell> CellEdited;
		event Action<UiGridCell> CellEditStarted;
		event Action<UiGridCell> LinkClicked;
	}
}
