using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A column of a list: the caption, the data member it shows and how its cells are shown and
	/// edited.
	/// </summary>
	public interface IUiListColumn
	{
		string Caption { get; }
		/// <summary>
		/// The member (property or data column) of a row the column shows.
		/// </summary>
		string DataSource { get; }
		QueryFieldType FieldType { get; }
		int Width { get; set; }
		bool IsReadOnly { get; set; }
		bool IsEditable { get; set; }
		bool IsSortable { get; set; }
		bool IsFullWidthColumn { get; set; }
		bool WordWrap { get; set; }
		bool IsLink { get; set; }
		Action<IUiListColumn, object> LinkAction { get; set; }
		bool IsCustomDraw { get; set; }
		Func<UiGridCell, Image> CustomDrawFunction { get; set; }
		int DecimalsCount { get; set; }
		/// <summary>
		/// The control cells of the column are shown with; null shows the plain value.
		/// </summary>
		IUiBindableControl ViewControl { get; set; }
		/// <summary>
		/// Gives the control a cell is edited with; null edits the plain value.
		/// </summary>
		Func<UiGridCell, IUiBindableControl> EditControlGetter { get; set; }
	}
}
