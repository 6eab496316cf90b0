using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class LangeliaiVDUiModelController : UiModelController<OrmEntityRow>
    {
        public LangeliaiVDUiModelController()
        {
        }

        public LangeliaiVDUiModelController(Factory factory, LangelVDEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public LangelVDEditor Editor { get; private set; }

        public void OnAtstatytiChanged(LangelVDEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
