/*
 * Three ways to size a layout column: automatically, absolute or percent.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiColumnStyle
	{
		AutoSize,
		Absolute,
		Percent
	}
}
