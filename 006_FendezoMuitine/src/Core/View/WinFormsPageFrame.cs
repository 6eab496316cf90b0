/*
 * Wraps a TabControl whose pages are keyed by name and filled lazily. AddPage stores a content
 * factory, and CreatePage runs it once and removes it. That happens when the page is first
 * selected, when the handle is created with the page selected, or when the page is forced.
 * Disabled keys are kept in a set, and the Selecting handler checks it to cancel a switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Tab pages known by key; a page's content is made when the page is first selected.
	/// </summary>
	public class WinFormsPageFrame : WinFormsContainer<TabControl>, IUiPageFrameControl
	{
		private readonly Dictionary<string, Func<IUiControl>> contentGetters = new Dictionary<string, Func<IUiControl>>();
		private readonly HashSet<string> disabledTabs = new HashSet<string>();

		public WinFormsPageFrame(TabControl control) : base(control)
		{
			control.Selecting += (sender, e) =>
			{
				// Cancelling here keeps the current tab selected, so SelectedIndexChanged does not
				// fire.
				if (e.TabPage != null && disabledTabs.Contains(e.TabPage.Name))
					e.Cancel = true;
			};
			control.SelectedIndexChanged += (sender, e) =>
			{
				var page = control.SelectedTab;
				if (page == null)
					return;
				CreatePage(page);
				SelectedTabChanged?.Invoke(page.Name);
			};
			// The tab that is selected when the handle is created never raises
			// SelectedIndexChanged, so its content is made here.
			control.HandleCreated += (sender, e) =>
			{
				if (control.SelectedTab != null)
					CreatePage(control.SelectedTab);
			};
		}

		public event SelectedTabChangedDelegate SelectedTabChanged;

		public string SelectedTabKey { get { return Control.SelectedTab?.Name; } }

		public void AddPage(string key, string caption, Func<IUiControl> contentGetter)
		{
			var page = new TabPage(caption ?? "") { Name = key };
			// A repeated key replaces the stored factory, and only the first page with that name
			// to be created gets content.
			contentGetters[key] = contentGetter;
			Control.TabPages.Add(page);
			if (Control.IsHandleCreated && Control.SelectedTab == page)
				CreatePage(page);
		}

		public void CreateAllPages()
		{
			foreach (TabPage page in Control.TabPages)
				CreatePage(page);
		}

		public void ForceSelectTab(string key)
		{
			var page = Control.TabPages.Cast<TabPage>().FirstOrDefault(item => item.Name == key);
			if (page == null)
				return;
			disabledTabs.Remove(key);
			Control.SelectedTab = page;
			// Called directly because selecting the tab that is already selected raises no
			// SelectedIndexChanged.
			CreatePage(page);
		}

		public void SetTabEnabled(string key, bool enabled)
		{
			if (enabled)
				disabledTabs.Remove(key);
			else
				disabledTabs.Add(key);
			var page = Control.TabPages.Cast<TabPage>().FirstOrDefault(item => item.Name == key);
			if (page != null)
				page.Enabled = enabled;
		}

		private void CreatePage(TabPage page)
		{
			Func<IUiControl> getter;
			if (!contentGetters.TryGetValue(page.Name, out getter))
				return;
			// Removing the factory before invoking it means each page's content is built at most
			// once, even when the factory returns null.
			contentGetters.Remove(page.Name);
			var content = getter?.Invoke();
			if (content == null)
				return;
			TrackControl(content);
			var native = (Control)content.NativeControl;
			native.Dock = DockStyle.Fill;
			page.Controls.Add(native);
		}
	}
}
