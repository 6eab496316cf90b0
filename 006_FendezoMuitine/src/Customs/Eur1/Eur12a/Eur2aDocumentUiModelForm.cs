/*
 * Editing form for the Eur2a page of an Eur1 document. It creates an Eur1DocumentUiModelController
 * for the document and the Eur2a descriptor that lays it out. It routes the controller's state and
 * tab-stop events to ControlsDispatcher, both on creation and again after controls are reloaded.
 * Printing opens an Eur1 print dialog with second-side printing switched on, and closing disposes
 * the controller's data source.
 */
namespace Fendezo.Muitine.Customs.Eur1.Eur12a
{
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Customs.Eur1.Print;
    using Fendezo.Muitine.Customs.EUR1;
    using Fendezo.Framework.Core.Documents;
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;

    public class Eur2aDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public Eur2aDocumentUiModelForm(Eur1PackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        /// <summary>
        /// The caption is read from the "Eur2Puse" language resource rather than stored as a
        /// literal.
        /// </summary>
        public override string Title => Lang.GetString("Eur2Puse");

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        /// <summary>
        /// Each DocumentStateChanged refreshes the dispatcher. TabStopRefresh passes its sender on
        /// as IDocumentItem, which becomes null if the sender is some other type.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, BD.MuitineDocumentHead document)
        {
            var controller = new Eur1DocumentUiModelController(factory, document);
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            // The `as` cast yields null when the controller is not an
            // Eur1DocumentUiModelController.
            return new Eur2aDocumentUiModelDescriptor(controller as Eur1DocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        /// <summary>
        /// After the base reload, the dispatcher handlers are attached to the current Controller
        /// again. The dispatcher is then updated with true, and only after that does the controller
        /// refresh its screen elements.
        /// </summary>
        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            Eur1DocumentUiModelController controller = Controller as Eur1DocumentUiModelController;
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            ControlsDispatcher.Update(true);
            controller.UpdateScreenElements();
        }

        public override void Print()
        {
            // The lambda passed to ShowDialog builds the dialog's form and returns its control as
            // an IUiForm.
            UiSystem.ShowDialog(() =>
            {
                var document = Controller.OrmDataRow as Eur1Document;
                var args = Eur1DocumentPrintArgs.FromEur(document);
                // The print args are built from the current document, and then the second side is
                // switched on for this page.
                args.Print2ndSide = true;
                Eur1PrintUiModelForm frmPrint = new Eur1PrintUiModelForm(document, args);
                // Initialize is called with the form's Factory before GetControl, so the control
                // is obtained from an initialized form.
                frmPrint.Initialize(Factory);
                return (frmPrint.GetControl() as IUiForm);
            });
        }

        public override void Close()
        {
            // base.Close runs first; the controller's DataSource is disposed afterwards.
            base.Close();
            (Controller as Eur1DocumentUiModelController).DataSource.Dispose();
        }

    }
}
