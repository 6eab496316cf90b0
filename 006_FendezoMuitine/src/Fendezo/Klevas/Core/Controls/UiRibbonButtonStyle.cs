/*
 * Enumerates the styles a ribbon button can take, including dropdown kinds.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiRibbonButtonStyle
	{
		Normal,
		Dropdown,
		DropDownToolbarButton,
		DropDown
	}
}
