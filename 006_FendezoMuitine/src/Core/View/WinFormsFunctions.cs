/*
 * Clipboard and focus helpers for Windows Forms; empty text clears the clipboard, because
 * Clipboard.SetText rejects null or empty strings.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsFunctions : UiFunctions
	{
		public override void SetClipboardText(string text)
		{
			if (string.IsNullOrEmpty(text))
				Clipboard.Clear();
			else
				Clipboard.SetText(text);
		}

		public override void SelectNextControlIfFocused(IUiControl control)
		{
			if (control != null && control.Focused)
				control.SelectNext();
		}
	}
}
