using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of a settings page editor; the page hands it a fresh editor when the values are
    /// reset.
    /// </summary>
    public class SablonasBDKUiModelController : UiModelController<OrmEntityRow>
    {
        public SablonasBDKUiModelController()
        {
        }

        public SablonasBDKUiModelController(Factory factory, BDKSablonEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public BDKSablonEditor Editor { get; private set; }

        public void OnAtstatytiChanged(BDKSablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
