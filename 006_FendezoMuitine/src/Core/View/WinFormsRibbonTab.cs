using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsRibbonTab : WinFormsControl<TabPage>, IUiRibbonTab
	{
		private readonly FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
		private readonly WinFormsItemCollection<IUiRibbonPanel> uiPanels;

		public WinFormsRibbonTab(TabPage control) : base(control)
		{
			control.Controls.Add(panels);
			panels.Layout += (sender, e) => FitHeight();
			control.VisibleChanged += (sender, e) => FitHeight();
			uiPanels = new WinFormsItemCollection<IUiRibbonPanel>(
				(index, panel) =>
				{
					panels.Controls.Add((Control)panel.NativeControl);
					panels.Controls.SetChildIndex((Control)panel.NativeControl, index);
				},
				panel => panels.Controls.Remove((Control)panel.NativeControl));
		}

		public IList<IUiRibbonPanel> UiPanels { get { return uiPanels; } }

		/// <summary>
		/// Makes the tab control, while this tab shows, as tall as its row of panels (and the scroll bar
		/// under it when the row is wider than the window), once the layout under way is done.
		/// </summary>
		private void FitHeight()
		{
			if (Control.IsHandleCreated)
				Control.BeginInvoke((System.Action)(() =>
				{
					var row = panels.PreferredSize;
					if (Control.Visible && Control.Parent != null)
						Control.Parent.Height += row.Height + (row.Width > Control.Parent.DisplayRectangle.Width ? SystemInformation.HorizontalScrollBarHeight : 0) - Control.Parent.DisplayRectangle.Height;
				}));
		}
	}
}
