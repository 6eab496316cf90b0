/*
 * Names the ways a control can dock in its parent, with None meaning no docking.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiDockStyle
	{
		None,
		Fill,
		Top,
		Left,
		Right,
		Bottom,
		DockFill,
		Full,
		TopRight,
		LeftTopWithWordWrap,
		FillAndExpand
	}
}
