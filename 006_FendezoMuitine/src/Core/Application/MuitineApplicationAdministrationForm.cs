using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Security;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// The program's only window in administration mode: the application users.
    /// </summary>
    public class MuitineApplicationAdministrationForm : UsersUiModelListWithPreviewForm
    {
        public MuitineApplicationAdministrationForm()
        {
            Text = MuitineApplication.Environment?.GetFormCaption() + " - " + Lang.GetString("Vartotojai");
            UiFormStyle = UiFormStyle.Normal;
            ShowInTaskbar = true;
        }
    }
}
