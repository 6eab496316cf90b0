/*
 * Shows the VD1 view of a BD customs document. It builds a VdDocumentUiModelController over the
 * document and its matching descriptor, and wires the controller's DocumentStateChanged event to
 * refresh the ControlsDispatcher. The form is offered only when the document has a goods item
 * flagged VDWAS, and printing opens a BD print dialog over the controller's document.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd.Print;

namespace Fendezo.Muitine.Customs.Vd
{
    public class VdDocumentUiModelForm : 
        MuitineDocumentUiModelForm
    {
        public VdDocumentUiModelForm(BdPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override string Title => "VD1";

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document) 
        {
            VdDocumentUiModelController controller = new VdDocumentUiModelController(factory, document as BDDocument);
            controller.DocumentStateChanged += (sender, e) =>
            {
                // The state comes in the sender, not the event args: a boxed true refreshes with
                // true, and anything else, including null or a non-bool, refreshes with false.
                if (sender is bool && ((bool)sender) == true)
                {
                    this.ControlsDispatcher.Update(true);
                }

                else
                {
                    this.ControlsDispatcher.Update(false);
                }
            };

            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new VdDocumentUiModelDescriptor(controller as VdDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            var casted = Controller as VdDocumentUiModelController;
            // Each reload adds another handler that always refreshes with false, on top of the one
            // attached in GetController; the controls are then refreshed once with true.
            casted.DocumentStateChanged += (sender, e) => this.ControlsDispatcher.Update(false);
            this.ControlsDispatcher.Update(true);
        }

        public override void OnFormActivated()
        {
            base.OnFormActivated();
            (Controller as VdDocumentUiModelController)?.VdHeaderUiModelController?.UpdateScreenElements();
        }

        public override bool IsFormAvailable()
        {
            // Without a data source the form is never available.
            if (DispacherItem.DataSource == null)
                return false;

            var doc = DispacherItem.DataSource as BDDocument;
            // The form is available if any goods item has VDWAS set; an empty goods list gives
            // false.
            if (doc.Goods.Exists(item => item.VDWAS))
                return true;

            return false;
        }

        public override void Print()
        {
            base.Print();

            UiSystem.ShowDialog(() =>
            {
                var doc = Controller.OrmDataRow as BDDocument;
                // The document's XML values are cleared before the print form is built from it.
                doc.ClearXmlValues();
                var form = new BdPrintUiModellForm(doc);
                form.Initialize(this.Factory);
                return form.GetControl() as IUiForm;
            });
        }
    }
}
