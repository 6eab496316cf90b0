/*
 * Layout of the records-removal form. Its only component is the controller's DateTo box, and
 * reading that box here is what creates it.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification
{
    public class RecordsCleanerUiModelDescriptor : UiModelDescriptor<RecordsCleanerUiModelController>
    {
        public RecordsCleanerUiModelDescriptor(RecordsCleanerUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            Add(controller.DateToBox);
        }
    }
}
