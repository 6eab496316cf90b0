using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class SablonasListUiModelController : UiModelController<OrmEntityRow>
    {
        public SablonasListUiModelController()
        {
        }

        public SablonasListUiModelController(Factory factory, SablonEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public SablonEditor Editor { get; private set; }

        public void OnStandartChanged(SablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }

        public void OnAtstatytiChanged(SablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
