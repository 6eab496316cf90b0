/*
 * Lays out a simple group, then the controller's CompanyList followed by a next-line marker.
 * Reading CompanyList here triggers the controller's lazy list creation, so the list is built
 * during layout.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class SenderReceiverListDescriptor : UiModelDescriptor<SenderReceiverListUiModelController>
    {
        public SenderReceiverListDescriptor(SenderReceiverListUiModelController controller) : base(controller) { }
        public SenderReceiverListDescriptor() { }
        protected override void InitializeComponents()
        {
            Add(new UiModelGroupSimple(), false);
            Add(controller.CompanyList, false)
                .Add(new UiModelNextLine(), false);
        }
    }
}
