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
		private readonly FlowLayoutPanel items = new FlowLayoutPanel { Location = new System.Drawing.Point(3, 16) };
		private readonly WinFormsItemCollection<IUiRibbonItem> uiItems;

		public WinFormsRibbonPanel(GroupBox control) : base(control)
		{
			control.AutoSize = true;
			control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			control.Controls.Add(items);
			items.Layout += (sender, e) => FitItems();
			control.ParentChanged += (sender, e) =>
			{
				if (control.Parent != null)
					control.Parent.SizeChanged += (parent, args) => FitItems();
				FitItems();
			};
			uiItems = new WinFormsItemCollection<IUiRibbonItem>(
				(index, item) =>
				{
					TakeNoFocus((Control)item.NativeControl);
					items.Controls.Add((Control)item.NativeControl);
					items.Controls.SetChildIndex((Control)item.NativeControl, index);
				},
				item => items.Controls.Remove((Control)item.NativeControl));
		}

		public IList<IUiRibbonItem> UiItems { get { return uiItems; } }

		/// <summary>
		/// Sizes the items to their rows, wrapped where they are wider than the panel's container; on a
		/// container that scrolls (a tab's row of panels) they stay in one row.
		/// </summary>
		private void FitItems()
		{
			if (Control.Parent != null)
				items.Size = items.GetPreferredSize(new System.Drawing.Size((Control.Parent as ScrollableControl)?.AutoScroll == true ? int.MaxValue : Control.Parent.ClientSize.Width - Control.Margin.Horizontal - Control.Padding.Horizontal - items.Left * 2, 0));
		}
	}
}
