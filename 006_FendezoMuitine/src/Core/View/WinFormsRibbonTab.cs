using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsRibbonTab : WinFormsControl<TabPage>, IUiRibbonTab
	{
		private readonly FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
		private readonly WinFormsItemCollection<IUiRibbonPanel> uiPanels;

		public WinFormsRibbonTab(TabPage control) : base(control)
		{
			control.Controls.Add(panels);
			uiPanels = new WinFormsItemCollection<IUiRibbonPanel>(
				(index, panel) =>
				{
					panels.Controls.Add((Control)panel.NativeControl);
					panels.Controls.SetChildIndex((Control)panel.NativeControl, index);
				},
				panel => panels.Controls.Remove((Control)panel.NativeControl));
		}

		public IList<IUiRibbonPanel> UiPanels { get { return uiPanels; } }
	}
}
