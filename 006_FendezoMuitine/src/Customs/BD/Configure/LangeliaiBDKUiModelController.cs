using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class LangeliaiBDKUiModelController : UiModelController<OrmEntityRow>
    {
        public LangeliaiBDKUiModelController()
        {
        }

        public LangeliaiBDKUiModelController(Factory factory, LangelBDKEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public LangelBDKEditor Editor { get; private set; }

        public void OnAtstatytiChanged(LangelBDKEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
