/*
 * Shows a logic validation exception as a markup warning box unless it holds only warnings, then
 * tells its head document that logic validation has finished.
 */
using Fendezo.Framework.Core;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Controls
{
    public class LogicValidationExceptionMarkupWarning
    {
        public static int Show(LogicValidationException exception, string buttons = "\\?\\!&Ok", string caption = "", UiMessageBoxIcon icon = UiMessageBoxIcon.Critical)
        {
            // When only warnings are present, no box is shown and 1 is returned.
            int result = 1;
            if (!exception.OnlyWarnings)
                result = MuitineMarkupWarning.Show(exception.ToMarkup(), buttons, caption, icon);
            exception.HeadDocument.NotifyLogicValidationFinished();
            return result;

        }
    }
}
