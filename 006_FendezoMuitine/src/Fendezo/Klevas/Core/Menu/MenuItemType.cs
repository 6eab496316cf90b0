/*
 * Enumerates the kinds of menu item, separators included.
 */
namespace Fendezo.Klevas.Core.Menu
{
    public enum MenuItemType
    {
        Bar,
        Command,
        Separator
    }
}
