/*
 * Builds a context menu from menu item models. SetItems makes one entry per model, either a
 * separator or a clickable item, and each item's enabled state is asked again every time the menu
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsContextMenu : WinFormsControl<ContextMenuStrip>, IUiContextMenu
	{
		private readonly List<MenuItemModel> items = new List<MenuItemModel>();

		public WinFormsContextMenu(ContextMenuStrip control) : base(control)
		{
			control.Opening += (sender, e) => RefreshEnabled();
		}

		public void SetItems(IEnumerable<MenuItemModel> items)
		{
			this.items.Clear();
			this.items.AddRange(items);
			Control.Items.Clear();
			foreach (var item in this.items)
			{
				if (item is MenuSeparatorModel)
				{
					Control.Items.Add(new ToolStripSeparator());
					continue;
				}
				var model = item;
				var menuItem = new ToolStripMenuItem(model.Caption ?? "", model.Image);
				menuItem.Click += (sender, e) =>
				{
					try
					{
						// A failing action is shown in an exception box instead of escaping the
						// click event.
						model.Action?.Invoke();
					}
					catch (Exception ex)
					{
						UiExceptionBox.Show(ex);
					}
				};
				Control.Items.Add(menuItem);
			}
		}

		private void RefreshEnabled()
		{
			int index = 0;
			foreach (var item in items)
			{
				// Each model, separators included, added exactly one entry, so model n matches
				// menu entry n; separators fail the cast and are skipped.
				var menuItem = Control.Items[index++] as ToolStripMenuItem;
				if (menuItem != null)
					menuItem.Enabled = item.IsEnabledGetter == null || item.IsEnabledGetter();
			}
		}

		public void ShowInScreen()
		{
			// Opens at the mouse pointer's screen position.
			Control.Show(Cursor.Position);
		}
	}
}
