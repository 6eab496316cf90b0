/*
 * Hosts the CMR document editor form: it creates the CMR controller, connects the controller's
 * state-change and tab-stop events to the controls dispatcher, and picks the layout descriptor
 * from the header's CMR type. After the controls are reloaded it attaches those handlers to the
 * current controller again, forces a dispatcher update and refreshes screen elements. Before a
 * goods function runs, it queues a one-time action that focuses the control of the item the CMR
 * document flagged. Print opens a dialog built from the current row, and Close disposes the data
 * source after the base close.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Framework.Core;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors;
using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Customs.Cmr.Print;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public override void BeforeGoodFunctionRun(MuitineDocumentHead document)
        {
            base.BeforeGoodFunctionRun(document);
            var cmrDoc = document as CmrDocument;
            if (cmrDoc == null)
                return;

            // The queued action gets the form. If the flagged item is not an IDocument, it returns
            // and leaves the flag set. Otherwise it clears the flag even when no control is found,
            // so each flagged item gets one focus attempt.
            this.SetFocusOnceAction((form) =>
            {
                var controlItem = cmrDoc.FocusOnceDocumentItem as IDocument;
                if (controlItem == null)
                    return;
                var control = form?.GetControlByDocumentItem(controlItem);
                if (control != null)
                    control.Focus();
                cmrDoc.FocusOnceDocumentItem = null;
            });
        }


        public CmrDocumentUiModelForm(CmrPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {


        }

        public override string Title => "CMR";

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var cmr = new CmrDocumentUiModelController(factory, document);
            // A document state change triggers a full dispatcher refresh. Tab-stop changes pass
            // the sending item, so only that item's tab stops are recalculated.
            cmr.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            cmr.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            return cmr;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {

            IUiModelDescriptor descr;
            // Type _2 uses the Cmr2 layout and _1 uses the Cmr1 layout. Any other value, including
            // unlisted ones, falls back to the Cmr0 layout. The casts expect a
            // CmrDocumentUiModelController.
            switch (((CmrDocumentUiModelController)controller).DataSource.Header.CmrType)
            {
                case CmrDocumentType._2:
                    descr = new Cmr2DocumentUiModelDescriptor((CmrDocumentUiModelController)controller);
                    break;
                case CmrDocumentType._1:
                    descr = new Cmr1DocumentUiModelDescriptor((CmrDocumentUiModelController)controller);
                    break;
                default:
                    descr = new Cmr0DocumentUiModelDescriptor((CmrDocumentUiModelController)controller);
                    break;
            }
            return descr;

        }
        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            var c = Controller as CmrDocumentUiModelController;
            c.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            c.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            // The forced update runs after the handlers are attached, so changes raised while the
            // screen elements refresh reach the dispatcher.
            ControlsDispatcher.Update(true);
            c.UpdateScreenElements();
        }
        public override void Print()
        {
            UiSystem.ShowDialog(() =>
            {
                // The row is read when the dialog builds its content, so printing uses the
                // controller's current data. If the row is not a CmrDocument, the print form
                // receives null.
                CmrDocument doc = Controller.OrmDataRow as CmrDocument;
                var form = new CmrPrintUiModellForm(doc);
                form.Initialize(Factory);

                return form.GetControl() as IUiForm;
            });
        }

        /// <summary>
        /// If the controller is not a CMR controller, the null-conditional call skips disposing the
        /// data source.
        /// </summary>
        public override void Close()
        {
            base.Close();
            (Controller as CmrDocumentUiModelController)?.DataSource.Dispose();
        }
    }
}
