/*
 * Declares a form type that adds nothing to UiModelForm.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class MsReleaseDetailListUiModelForm : UiModelForm
    {
    }
}
