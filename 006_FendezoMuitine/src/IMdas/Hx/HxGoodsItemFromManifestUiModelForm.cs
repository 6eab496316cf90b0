/*
 * Declares a form type that adds nothing to the UiModelForm it extends.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxGoodsItemFromManifestUiModelForm : UiModelForm
    {
    }
}
