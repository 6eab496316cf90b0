/*
 * Gives the UI descriptor framework a descriptor for SablonasBDKUiModelController, built empty or
 * around an existing controller.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class SablonasBDKDescriptor : UiModelDescriptor<SablonasBDKUiModelController>
    {
        public SablonasBDKDescriptor()
        {
        }

        public SablonasBDKDescriptor(SablonasBDKUiModelController controller)
            : base(controller)
        {
        }
    }
}
