/*
 * Enumerates the size modes in which a ribbon element can be shown.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiRibbonElementSizeMode
	{
		Large,
		Popup,
		Medium,
		Labeled,
		CompactWidth,
		Compact
	}
}
