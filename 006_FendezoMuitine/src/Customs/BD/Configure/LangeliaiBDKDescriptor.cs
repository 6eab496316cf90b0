/*
 * Binds a UI descriptor to LangeliaiBDKUiModelController, either with a supplied controller or
 * through the base's parameterless constructor.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class LangeliaiBDKDescriptor : UiModelDescriptor<LangeliaiBDKUiModelController>
    {
        public LangeliaiBDKDescriptor()
        {
        }

        public LangeliaiBDKDescriptor(LangeliaiBDKUiModelController controller)
            : base(controller)
        {
        }
    }
}
