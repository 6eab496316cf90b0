/*
 * Gives the UI descriptor framework a descriptor for LangeliaiVDUiModelController, built empty or
 * around an existing controller.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class LangeliaiVDListDescriptor : UiModelDescriptor<LangeliaiVDUiModelController>
    {
        public LangeliaiVDListDescriptor()
        {
        }

        public LangeliaiVDListDescriptor(LangeliaiVDUiModelController controller)
            : base(controller)
        {
        }
    }
}
