/*
 * Wraps a PictureBox that can start a file drag. A left press records its point, and once the
 * mouse moves past the system drag size with the button held, the UiDragBeginned handler is asked
 * for data. Any file paths it returns are dragged as a copy. Size modes map onto the PictureBox's
 * own modes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Framework.Core.Controls;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsPictureBox : WinFormsControl<PictureBox>, IUiPictureControl
	{
		private UiPictureSizeMode uiPictureSizeMode;

		private Point dragStart;

		public WinFormsPictureBox(PictureBox control) : base(control)
		{
			control.MouseDown += (sender, e) => dragStart = e.Button == MouseButtons.Left ? e.Location : Point.Empty;
			control.MouseMove += (sender, e) =>
			{
				if (!AllowDragDropItems || e.Button != MouseButtons.Left || dragStart == Point.Empty)
					return;
				var area = SystemInformation.DragSize;
				if (Math.Abs(e.X - dragStart.X) < area.Width && Math.Abs(e.Y - dragStart.Y) < area.Height)
					return;
				// Clearing the start point means one press starts at most one drag.
				dragStart = Point.Empty;
				var args = new UiDragEventArgs();
				UiDragBeginned?.Invoke(this, args);
				if (args.Data?.FilesPaths != null && args.Data.FilesPaths.Count > 0)
					control.DoDragDrop(new DataObject(DataFormats.FileDrop, args.Data.FilesPaths.ToArray()), DragDropEffects.Copy);
			};
		}

		public bool AllowDragDropItems { get; set; }

		public bool AllowDrop { get { return Control.AllowDrop; } set { Control.AllowDrop = value; } }

		public event EventHandler<UiDragEventArgs> UiDragBeginned;

		public UiPictureSizeMode UiPictureSizeMode
		{
			get { return uiPictureSizeMode; }
			set
			{
				uiPictureSizeMode = value;
				// Any mode other than StretchImage or Normal shows the image centred.
				Control.SizeMode = value == UiPictureSizeMode.StretchImage ? PictureBoxSizeMode.StretchImage
					: value == UiPictureSizeMode.Normal ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.CenterImage;
			}
		}
	}
}
