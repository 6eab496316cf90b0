/*
 * Wraps a SplitContainer whose two panels each hold one element. Setting UiPanel1 or UiPanel2 goes
 * through SetPanel, which untracks the old control, empties the panel, then tracks and fill-docks
 * the new one. The other members pass straight through to the SplitContainer, except
 * TrySetSplitterDistance, which first checks a distance against the panels' minimum sizes.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsSplitContainer : WinFormsContainer<SplitContainer>, IUiSplitContainer
	{
		private IUiElement uiPanel1;
		private IUiElement uiPanel2;

		public WinFormsSplitContainer(SplitContainer control) : base(control)
		{
		}

		public IUiElement UiPanel1
		{
			get { return uiPanel1; }
			set { uiPanel1 = SetPanel(Control.Panel1, uiPanel1, value); }
		}

		public IUiElement UiPanel2
		{
			get { return uiPanel2; }
			set { uiPanel2 = SetPanel(Control.Panel2, uiPanel2, value); }
		}

		private IUiElement SetPanel(SplitterPanel panel, IUiElement oldElement, IUiElement newElement)
		{
			var oldControl = oldElement as IUiControl;
			// An element that is not an IUiControl is stored as the property value, but nothing is
			// placed in the panel.
			var newControl = newElement as IUiControl;
			if (oldControl != null)
				UntrackControl(oldControl);
			panel.Controls.Clear();
			if (newControl != null)
			{
				TrackControl(newControl);
				var native = (Control)newControl.NativeControl;
				native.Dock = DockStyle.Fill;
				panel.Controls.Add(native);
			}
			return newElement;
		}

		public bool UiPanel1AutoScroll { get { return Control.Panel1.AutoScroll; } set { Control.Panel1.AutoScroll = value; } }

		public bool UiPanel2AutoScroll { get { return Control.Panel2.AutoScroll; } set { Control.Panel2.AutoScroll = value; } }

		public int Panel1MinSize { get { return Control.Panel1MinSize; } set { Control.Panel1MinSize = value; } }

		public int Panel2MinSize { get { return Control.Panel2MinSize; } set { Control.Panel2MinSize = value; } }

		public bool Panel1Collapsed { get { return Control.Panel1Collapsed; } set { Control.Panel1Collapsed = value; } }

		public bool Panel2Collapsed { get { return Control.Panel2Collapsed; } set { Control.Panel2Collapsed = value; } }

		public bool IsHorizontalOrientation
		{
			get { return Control.Orientation == Orientation.Horizontal; }
			set { Control.Orientation = value ? Orientation.Horizontal : Orientation.Vertical; }
		}

		public bool IsFirstPanelFixed
		{
			get { return Control.FixedPanel == FixedPanel.Panel1; }
			set { Control.FixedPanel = value ? FixedPanel.Panel1 : FixedPanel.None; }
		}

		public bool IsSplitterFixed { get { return Control.IsSplitterFixed; } set { Control.IsSplitterFixed = value; } }

		public int SplitterDistance { get { return Control.SplitterDistance; } set { Control.SplitterDistance = value; } }

		public bool TrySetSplitterDistance(int distance)
		{
			// Horizontal orientation stacks the panels, so the distance runs along the height.
			var size = IsHorizontalOrientation ? Control.Height : Control.Width;
			if (distance < Control.Panel1MinSize || distance > size - Control.Panel2MinSize)
				return false;
			// Example with width 400, both minimum sizes 25 and splitter width 4: 30 is set as
			// given, 380 is refused, and 373 passes the check but is set as 371.
			Control.SplitterDistance = System.Math.Min(distance, size - Control.Panel2MinSize - Control.SplitterWidth);
			return true;
		}
	}
}
