/*
 * Three kinds of information line: info, warning or link.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum InfoLineType
	{
		Info,
		Warning,
		Link
	}
}
