/*
 * Static translations from the toolkit's dock, anchor, border and padding values to the Windows
 * Forms ones, with ToUiPadding going the other way.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Conversions between the UI enums and their Windows Forms counterparts.
	/// </summary>
	public static class WinFormsConvert
	{
		public static DockStyle ToDockStyle(UiDockStyle style)
		{
			switch (style)
			{
				case UiDockStyle.Fill:
				case UiDockStyle.DockFill:
				case UiDockStyle.Full:
				case UiDockStyle.FillAndExpand:
					// Several fill variants all map to plain Fill, and several top variants map to
					// Top in the same way.
					return DockStyle.Fill;
				case UiDockStyle.Top:
				case UiDockStyle.TopRight:
				case UiDockStyle.LeftTopWithWordWrap:
					return DockStyle.Top;
				case UiDockStyle.Left:
					return DockStyle.Left;
				case UiDockStyle.Right:
					return DockStyle.Right;
				case UiDockStyle.Bottom:
					return DockStyle.Bottom;
				// Any dock style not listed above leaves the control undocked.
				default:
					return DockStyle.None;
			}
		}

		public static AnchorStyles ToAnchorStyles(UiAnchorStyle style)
		{
			var result = AnchorStyles.None;
			// Copies the flags one by one, so Top | Left gives AnchorStyles.Top |
			// AnchorStyles.Left, and no flag gives None.
			if ((style & UiAnchorStyle.Top) != 0) result |= AnchorStyles.Top;
			if ((style & UiAnchorStyle.Bottom) != 0) result |= AnchorStyles.Bottom;
			if ((style & UiAnchorStyle.Left) != 0) result |= AnchorStyles.Left;
			if ((style & UiAnchorStyle.Right) != 0) result |= AnchorStyles.Right;
			return result;
		}

		public static BorderStyle ToBorderStyle(UiBorderStyle style)
		{
			switch (style)
			{
				case UiBorderStyle.None:
					return BorderStyle.None;
				case UiBorderStyle.Fixed3D:
				case UiBorderStyle.Etched:
					return BorderStyle.Fixed3D;
				// Every border style not listed above gets a single line.
				default:
					return BorderStyle.FixedSingle;
			}
		}

		public static Padding ToPadding(UiPadding padding)
		{
			// A null padding means no padding.
			return padding == null ? Padding.Empty : new Padding(padding.Left, padding.Top, padding.Right, padding.Bottom);
		}

		/// <summary>
		/// The padding as a UiPadding whose changes go to changed.
		/// </summary>
		public static UiPadding ToUiPadding(Padding padding, System.Action<UiPadding> changed)
		{
			return new UiPadding(padding.Left, padding.Top, padding.Right, padding.Bottom).WithOwner(changed);
		}
	}
}
