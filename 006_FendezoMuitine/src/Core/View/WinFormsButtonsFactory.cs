/*
 * Builds the Windows Forms button behind each button kind of the UI toolkit. Every property read
 * wraps a newly made Button, so a caller must keep the instance it gets. Auto-sized kinds grow
 * with their text but never shrink below their minimum size, while the picture kinds stay at a
 * fixed 24 by 24.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsButtonsFactory : UiButtonsFactory
	{
		public override IUiButtonControl Button { get { return new WinFormsButton(new Button { AutoSize = true, MinimumSize = new Size(75, 23) }); } }

		public override IUiButtonControl PictureButton { get { return new WinFormsButton(new Button { Size = new Size(24, 24), ImageAlign = ContentAlignment.MiddleCenter }); } }

		/// <summary>
		/// A flat button with the hot-track colour, a hand cursor and no borders, so it looks like
		/// a link.
		/// </summary>
		public override IUiButtonControl Link { get { return new WinFormsButton(new Button { AutoSize = true, FlatStyle = FlatStyle.Flat, ForeColor = SystemColors.HotTrack, Cursor = Cursors.Hand }) { UiFlatStyle = UiFlatStyle.NoBorders }; } }

		public override IUiButtonControl FlatButton { get { return new WinFormsButton(new Button { AutoSize = true, FlatStyle = FlatStyle.Flat }); } }

		public override IUiButtonControl PictureWithFocus { get { return new WinFormsButton(new Button { Size = new Size(24, 24), FlatStyle = FlatStyle.Flat }); } }

		public override IUiButtonControl OperationButton { get { return new WinFormsButton(new Button { AutoSize = true, MinimumSize = new Size(100, 23) }); } }
	}
}
