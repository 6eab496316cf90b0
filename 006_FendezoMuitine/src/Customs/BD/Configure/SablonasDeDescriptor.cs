/*
 * Gives the UI descriptor framework a descriptor for SablonasDeUiModelController, built empty or
 * around an existing controller.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class SablonasDeDescriptor : UiModelDescriptor<SablonasDeUiModelController>
    {
        public SablonasDeDescriptor()
        {
        }

        public SablonasDeDescriptor(SablonasDeUiModelController controller)
            : base(controller)
        {
        }
    }
}
