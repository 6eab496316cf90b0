using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// The ribbon: tabs of panels, and panels added straight to it shown in a row above the tabs.
	/// </summary>
	public class WinFormsRibbon : WinFormsContainer<Panel>, IUiRibbon
	{
		private readonly FlowLayoutPanel directItems = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
		private readonly TabControl tabs = new TabControl { Dock = DockStyle.Top, Height = 120, MinimumSize = new System.Drawing.Size(0, 120), Visible = false };
		private readonly WinFormsItemCollection<IUiRibbonTab> uiTabs;

		public WinFormsRibbon(Panel control) : base(control)
		{
			control.Dock = DockStyle.Top;
			control.AutoSize = true;
			control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			WinFormsRibbonItem<Control>.TakeNoFocus(tabs);
			Control focused = null;
			tabs.Deselecting += (sender, e) =>
			{
				IsSwitchingTab = true;
				focused = WinFormsWrappers.GetFocusedDocumentControl(tabs);
			};
			tabs.SelectedIndexChanged += (sender, e) =>
			{
				focused?.Focus();
				// Once: the tabs made again by a menu refresh change the selection without a
				// deselection, and gave the focus back to the box held from an earlier switch.
				focused = null;
				IsSwitchingTab = false;
			};
			control.Controls.Add(tabs);
			control.Controls.Add(directItems);
			uiTabs = new WinFormsItemCollection<IUiRibbonTab>(
				(index, tab) =>
				{
					tabs.TabPages.Insert(index, (TabPage)tab.NativeControl);
					tabs.Visible = true;
				},
				tab =>
				{
					tabs.TabPages.Remove((TabPage)tab.NativeControl);
					tabs.Visible = tabs.TabPages.Count > 0;
				});
		}

		/// <summary>
		/// While a tab is switched. Mono's tab control takes the focus then, which a ribbon doesn't:
		/// the controls' Leave and Enter are not handed on, and the window's field gets the focus back.
		/// </summary>
		internal static bool IsSwitchingTab { get; private set; }

		protected override Control ClientControl { get { return directItems; } }

		/// <summary>
		/// The row of panels added straight to the ribbon (the quick access toolbar).
		/// </summary>
		public FlowLayoutPanel QuickAccessRow { get { return directItems; } }

		public IList<IUiRibbonTab> UiTabs { get { return uiTabs; } }

		public void RefreshItems(Action<IUiRibbonItem> action, bool includeDropDownItems = true)
		{
			var items = new List<IUiRibbonItem>();
			var panels = UiControls.OfType<IUiRibbonPanel>().Concat(uiTabs.SelectMany(tab => tab.UiPanels));
			foreach (var panel in panels)
				foreach (var item in panel.UiItems)
				{
					items.Add(item);
					var button = item as IUiRibbonButton;
					if (includeDropDownItems && button != null)
						items.AddRange(button.UiDropDownItems);
				}
			items.AddRange(UiControls.OfType<IUiRibbonItem>().Where(item => !(item is IUiRibbonPanel)));
			foreach (var item in items)
				action(item);
		}
	}
}
