using Fendezo.Klevas.Core.Application;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A modal message with buttons.
	/// </summary>
	public static class UiWarnBox
	{
		/// <summary>
		/// Shows the text with the buttons listed in buttons (see IUiWarnBox.Initialize) and returns
		/// the number of the button pressed, the first being 1.
		/// </summary>
		public static UiDialogResult Show(string text, string buttons = "\\?\\!&Ok", string caption = "", UiMessageBoxIcon icon = UiMessageBoxIcon.Warning, bool playSound = true)
		{
			return UiSystem.Invoke(() =>
			{
				using (var form = UiSystem.Instance.Factory.UserInterface.Forms.WarnBox)
				{
					form.PlaySound = playSound;
					form.Initialize(text, buttons, caption, icon);
					return form.UiShowDialog();
				}
			});
		}
	}
}
