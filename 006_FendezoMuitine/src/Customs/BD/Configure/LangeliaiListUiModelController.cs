using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class LangeliaiListUiModelController : UiModelController<OrmEntityRow>
    {
        public LangeliaiListUiModelController()
        {
        }

        public LangeliaiListUiModelController(Factory factory, LangelEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public LangelEditor Editor { get; private set; }

        public void OnStandartChanged(LangelEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }

        public void OnAtstatytiChanged(LangelEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
