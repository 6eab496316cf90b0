namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A line between the items of a context menu.
	/// </summary>
	public class MenuSeparatorModel : MenuItemModel
	{
		public MenuSeparatorModel() : base(null)
		{
		}
	}
}
