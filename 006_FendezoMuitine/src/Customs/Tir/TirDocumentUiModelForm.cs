/*
 * Shows a carnet document in a form. It builds a TirDocumentUiModelController and its descriptor
 * for the base form, and it wires the controller's state and tab-stop events to the controls
 * dispatcher. When a logic check finishes, OnLogicValidateFinished runs through UiSystem.StartNew.
 * After a reload, the same events are wired to the current controller before a full update. Print
 * opens a first-side print dialog. Close disposes the controller's data source.
 */
using System.Text;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Tir.Print;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public TirDocumentUiModelForm(TirPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override string Title => Klevas.Lang.GetString("CARNET");

        /// <summary>
        /// The errors of a logic check (box 12's total) go to the package's error list, as the
        /// declaration's form sends them.
        /// </summary>
        public override void AttachFormEvents(MuitineDocumentHead sender)
        {
            sender.LogicValidateFinished += (item) => UiSystem.StartNew(() => OnLogicValidateFinished(item));
            base.AttachFormEvents(sender);
        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var controller = new TirDocumentUiModelController(factory, document);
            // Each state change calls Update with false. TabStopRefresh passes the sender to
            // UpdateTabStops only if it is an IDocumentItem; otherwise the `as` cast passes null.
            controller.DocumentStateChanged += (sender, e) =>
                ((IDocumentUiModelForm)this).ControlsDispatcher.Update(false);
            controller.TabStopRefresh += (sender, e) =>
                ((IDocumentUiModelForm)this).ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new TirDocumentUiModelDescriptor(controller as TirDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();

            // Hooks the same two handlers as GetController onto the current controller. It then
            // calls Update with true, unlike the handlers' false, before screen elements refresh.
            var uiController = Controller as TirDocumentUiModelController;
            uiController.DocumentStateChanged += (sender, e) =>
                ((IDocumentUiModelForm)this).ControlsDispatcher.Update(false);
            uiController.TabStopRefresh += (sender, e) =>
                ((IDocumentUiModelForm)this).ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            ((IDocumentUiModelForm)this).ControlsDispatcher.Update(true);
            uiController.UpdateScreenElements();
        }

        public override void Print()
        {
            Klevas.Core.Application.UiSystem.ShowDialog(() =>
            {
                // The print arguments come from the form's TirDocument with the first side
                // selected. The print form is initialized with this form's Factory before its
                // control becomes the dialog.
                var doc = Controller.OrmDataRow as TirDocument;
                var args = TirDocumentPrintArgs.FromTir(doc);
                args.Print1stSide = true;
                var uiModelForm = new TirPrintUiModelForm(doc, args);
                uiModelForm.Initialize(Factory);
                return uiModelForm.GetControl() as IUiForm;
            });
        }

        public override void Close()
        {
            // The base close runs first, and only then is the controller's data source disposed.
            base.Close();
            (Controller as TirDocumentUiModelController).DataSource.Dispose();
        }

    }
}
