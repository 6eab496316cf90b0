using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A context menu: the items are added to Items, then MenuControl.ShowInScreen() shows it at
	/// the mouse pointer.
	/// </summary>
	public class ContextMenuModel
	{
		private IUiContextMenu menuControl;

		public ContextMenuModel()
		{
			Items = new List<MenuItemModel>();
		}

		public Factory Factory { get; private set; }

		public List<MenuItemModel> Items { get; private set; }

		public void Initialize(Factory factory)
		{
			Factory = factory;
		}

		/// <summary>
		/// The menu's control, holding the items as they are now.
		/// </summary>
		public IUiContextMenu MenuControl
		{
			get
			{
				if (menuControl == null)
				{
					menuControl = Factory.UserInterface.Toolbars.ContextMenu;
					menuControl.Model = this;
				}
				menuControl.SetItems(Items);
				return menuControl;
			}
		}
	}
}
