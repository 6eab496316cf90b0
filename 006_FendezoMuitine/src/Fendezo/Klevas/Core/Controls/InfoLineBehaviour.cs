/*
 * Two ways an information line can behave: always shown or closable.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum InfoLineBehaviour
	{
		AlwaysShown,
		CanBeClosed
	}
}
