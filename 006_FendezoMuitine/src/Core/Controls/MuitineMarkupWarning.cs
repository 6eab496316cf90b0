/*
 * Renders markup text with the warning markdown renderer, passes the result to the shared warning
 * box, and shows that box as a modal dialog, returning the dialog's result.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Markup;

namespace Fendezo.Muitine.Core.Controls
{
    public class MuitineMarkupWarning
    {
        public static int Show(string text, string buttons = "\\?\\!&Ok", string caption = "", UiMessageBoxIcon icon = UiMessageBoxIcon.Critical)
        {
            // A null, empty or whitespace caption is replaced by the localized "Attention" text.
            if (string.IsNullOrWhiteSpace(caption))
                caption = Lang.GetString("Attention");

            var inteprenter = new MuitineWarningMarkdownRenderer(null) { Source = text };
            inteprenter.Run();
            var form = UiSystem.Instance.Factory.UserInterface.Forms.WarnBox;
            form.Initialize(inteprenter.Result, buttons, caption, icon);
            return form.UiShowDialog();
        }
    }
}
