using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification
{
    public class GridRowEditUiModelForm : UiModelForm
    {
    }
}
