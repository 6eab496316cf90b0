using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class SablonasDeUiModelController : UiModelController<OrmEntityRow>
    {
        public SablonasDeUiModelController()
        {
        }

        public SablonasDeUiModelController(Factory factory, DeSablonEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public DeSablonEditor Editor { get; private set; }

        public void OnAtstatytiChanged(DeSablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
