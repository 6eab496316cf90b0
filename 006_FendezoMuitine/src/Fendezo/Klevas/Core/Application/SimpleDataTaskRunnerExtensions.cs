using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Application
{
    public static class SimpleDataTaskRunnerExtensions
    {
        /// <summary>
        /// Shows the runner's warning requests in a warning box: the buttons come from the
        /// arguments' SearchText ("\?\!&amp;Ok" without arguments), and any answer other than the
        /// first button cancels.
        /// </summary>
        public static void AttachUiEvents(this SimpleDataTaskRunner runner)
        {
            runner.ShowWarningRequest += (text, caption, icon, args) =>
            {
                var result = UiWarnBox.Show(text, args != null ? args.SearchText : "\\?\\!&Ok", caption, icon);
                if (args != null) args.Cancel = result != 1;
            };
        }
    }
}
