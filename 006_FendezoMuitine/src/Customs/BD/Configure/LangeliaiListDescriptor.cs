/*
 * Binds a UI descriptor to LangeliaiListUiModelController, either with a supplied controller or
 * through the base's parameterless constructor.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class LangeliaiListDescriptor : UiModelDescriptor<LangeliaiListUiModelController>
    {
        public LangeliaiListDescriptor()
        {
        }

        public LangeliaiListDescriptor(LangeliaiListUiModelController controller)
            : base(controller)
        {
        }
    }
}
