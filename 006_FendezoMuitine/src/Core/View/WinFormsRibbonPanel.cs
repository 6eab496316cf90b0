using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A captioned group of ribbon items laid out in a row.
	/// </summary>
	public class WinFormsRibbonPanel : WinFormsRibbonItem<GroupBox>, IUiRibbonPanel
	{
		private readonly FlowLayoutPanel items = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Location = new System.Drawing.Point(3, 16) };
		private readonly WinFormsItemCollection<IUiRibbonItem> uiItems;

		public WinFormsRibbonPanel(GroupBox control) : base(control)
		{
			control.AutoSize = true;
			control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			control.Controls.Add(items);
			uiItems = new WinFormsItemCollection<IUiRibbonItem>(
				(index, item) =>
				{
					items.Controls.Add((Control)item.NativeControl);
					items.Controls.SetChildIndex((Control)item.NativeControl, index);
				},
				item => items.Controls.Remove((Control)item.NativeControl));
		}

		public IList<IUiRibbonItem> UiItems { get { return uiItems; } }
	}
}
