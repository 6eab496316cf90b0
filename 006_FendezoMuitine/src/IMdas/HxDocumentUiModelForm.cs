/*
 * The form for one HxDocument. It builds an HxDocumentUiModelController and its descriptor,
 * refreshes the controls when the document state changes, and prints through HxPrintUiModellForm.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.APS;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas
{
    public class HxDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public HxDocumentUiModelForm(HxPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        /// <summary>
        /// Shows the name of the document kind. It is empty when there is no controller or when its
        /// row is not an HxDocument.
        /// </summary>
        public override string Title => (Controller?.OrmDataRow as HxDocument)?.DocumentKind.ToString() ?? "";

        /// <summary>
        /// The logic check's results are shown when it ends.
        /// </summary>
        public override void AttachFormEvents(MuitineDocumentHead sender)
        {
            // The handler is queued through UiSystem.StartNew rather than run inside the event.
            // Each call to this method adds one more handler.
            sender.LogicValidateFinished += (item) => UiSystem.StartNew(() => OnLogicValidateFinished(item));
            base.AttachFormEvents(sender);
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var controller = new HxDocumentUiModelController(factory, document);
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            // The as cast passes null when the controller is of another type.
            return new HxDocumentUiModelDescriptor(controller as HxDocumentUiModelController);
        }

        public override void Print()
        {
            UiSystem.ShowDialog(() =>
            {
                var form = new HxPrintUiModellForm(Controller.OrmDataRow as HxDocument);
                form.Initialize(Factory);
                return form.GetControl() as IUiForm;
            });
        }
    }
}
