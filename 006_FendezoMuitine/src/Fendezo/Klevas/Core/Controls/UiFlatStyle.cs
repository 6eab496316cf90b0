/*
 * Two flat styles: standard, or with no borders.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiFlatStyle
	{
		Standard,
		NoBorders
	}
}
