/*
 * Icons a message box can show; UiExceptionBox uses Error.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiMessageBoxIcon
	{
		None,
		Warning,
		Question,
		Information,
		Exclamation,
		Hand,
		Error,
		Critical,
		Stop
	}
}
