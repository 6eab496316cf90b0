namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Small screen services of the toolkit.
	/// </summary>
	public abstract class UiFunctions
	{
		public abstract void SetClipboardText(string text);

		/// <summary>
		/// Moves the focus on to the next control when the given control has it.
		/// </summary>
		public abstract void SelectNextControlIfFocused(IUiControl control);
	}
}
