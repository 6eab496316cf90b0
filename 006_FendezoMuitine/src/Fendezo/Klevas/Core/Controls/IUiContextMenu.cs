using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A context menu.
	/// </summary>
	public interface IUiContextMenu : IUiControl
	{
		void SetItems(IEnumerable<MenuItemModel> items);
		/// <summary>
		/// Shows the menu at the mouse pointer.
		/// </summary>
		void ShowInScreen();
	}
}
