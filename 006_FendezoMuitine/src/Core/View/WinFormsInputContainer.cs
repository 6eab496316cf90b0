/*
 * Wraps a TableLayoutPanel as a grid that grows on demand. Initialize sets a starting size, and
 * Set places a control at a column and row, enlarging ColumnCount or RowCount when the cell lies
 * outside the grid. Set registers the control with TrackControl before adding its native control.
 * Column styles and grid lines map onto the panel's own settings.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A grid of cells; Set puts a control into a cell, AddControl into the next free one.
	/// </summary>
	public class WinFormsInputContainer : WinFormsContainer<TableLayoutPanel>, IUiInputContainer
	{
		public WinFormsInputContainer(TableLayoutPanel control) : base(control)
		{
			control.AutoSize = true;
		}

		public void Initialize(int columns, int rows)
		{
			Control.ColumnCount = columns;
			Control.RowCount = rows;
		}

		public void Set(IUiControl control, int column, int row = 0)
		{
			// Cell indexes are zero-based, so placing a control at column 3 in a 2-column grid
			// raises ColumnCount to 4.
			if (Control.ColumnCount <= column)
				Control.ColumnCount = column + 1;
			if (Control.RowCount <= row)
				Control.RowCount = row + 1;
			TrackControl(control);
			Control.Controls.Add((Control)control.NativeControl, column, row);
		}

		public void Set(IUiControl control, int column, int row, int columnSpan)
		{
			Set(control, column, row);
			if (columnSpan > 1)
			{
				// The span may reach past the last column: a control at column 2 with span 3 needs
				// 5 columns.
				if (Control.ColumnCount < column + columnSpan)
					Control.ColumnCount = column + columnSpan;
				Control.SetColumnSpan((Control)control.NativeControl, columnSpan);
			}
		}

		public void ClearControls()
		{
			Clear();
		}

		public bool HasGridLines
		{
			get { return Control.CellBorderStyle != TableLayoutPanelCellBorderStyle.None; }
			set { Control.CellBorderStyle = value ? TableLayoutPanelCellBorderStyle.Single : TableLayoutPanelCellBorderStyle.None; }
		}

		public void SetColumnStyle(int index, UiColumnStyle style, float width)
		{
			// ColumnStyles is padded with default styles so that the index can be assigned; any
			// style other than Absolute or Percent becomes AutoSize.
			while (Control.ColumnStyles.Count <= index)
				Control.ColumnStyles.Add(new ColumnStyle());
			if (Control.ColumnCount <= index)
				Control.ColumnCount = index + 1;
			Control.ColumnStyles[index] = new ColumnStyle(style == UiColumnStyle.Absolute ? SizeType.Absolute : style == UiColumnStyle.Percent ? SizeType.Percent : SizeType.AutoSize, width);
		}
	}
}
