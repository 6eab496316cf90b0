/*
 * Form for the second side of an SMGS document. It builds the controller for the document and
 * subscribes to its state and tab-stop events to refresh the ControlsDispatcher. It supplies the
 * two-panel descriptor and re-subscribes after controls are reloaded. Print opens the print form
 * with the second side enabled, and Close disposes the controller's data source after the base
 * close.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Smgs.Print;
using System.Text;


namespace Fendezo.Muitine.Customs.Smgs.Smgs2a
{
    public class Smgs2aDocumentUiModelForm : Fendezo.Muitine.Core.Document.MuitineDocumentUiModelForm
    {
        public Smgs2aDocumentUiModelForm(SmgsPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override string Title
        {
            get { return Fendezo.Klevas.Lang.GetString("Smgs2aPuse"); }
        }
        
        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            SmgsDocumentUiModelController Controller = new SmgsDocumentUiModelController(factory, document);
            // Any state change triggers a non-full dispatcher update.
            Controller.DocumentStateChanged += (sender, e) => { this.ControlsDispatcher.Update(false); };
            // The sender is passed as IDocumentItem, which becomes null if it is not one.
            Controller.TabStopRefresh += (sender, e) => { this.ControlsDispatcher.UpdateTabStops(sender as Framework.Core.Documents.IDocumentItem, e); };

            return Controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new Smgs2aDocumentUiModelDescriptor(controller as SmgsDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            // Subscribes on the controller current after the reload, then runs a full update
            // before refreshing screen elements.
            var controller = Controller as SmgsDocumentUiModelController;
            controller.DocumentStateChanged += (sender, e) => { this.ControlsDispatcher.Update(false); };
            controller.TabStopRefresh += (sender, e) => { this.ControlsDispatcher.UpdateTabStops(sender as Framework.Core.Documents.IDocumentItem, e); };
            this.ControlsDispatcher.Update(true);
            controller.UpdateScreenElements();
        }

        public override void Print()
        {
            UiSystem.ShowDialog(() => {
                var smgs = (Controller.OrmDataRow as SmgsDocument);
                var printArgs = SmgsDocumentPrintArgs.FromSmgs(smgs);
                // The arguments come from the document, with the second side switched on so this
                // side is printed.
                printArgs.Print2ndSide = true;
                var printForm = new SmgsPrintUiModelForm(smgs, printArgs);
                ((UiModelControlsContainer)printForm).Initialize(base.Factory);
                return ((UiModelControlsContainer)printForm).GetControl() as IUiForm;
            });
        }
        public override void Close()
        {
            // The data source is disposed only after base.Close, so the base close can still use
            // it.
            base.Close();
            (Controller as SmgsDocumentUiModelController).DataSource.Dispose();
        }
    }
}
