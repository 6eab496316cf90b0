/*
 * Flag values for anchoring a control. BottomLeft is Bottom plus Left, and All covers the four
 * edges but not Horisontal_center.
 */
using System;

namespace Fendezo.Klevas.Core.Controls
{
	[Flags]
	public enum UiAnchorStyle
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8,
		BottomLeft = 6,
		bottom_left = 6,
		Horisontal_center = 16,
		All = 15
	}
}
