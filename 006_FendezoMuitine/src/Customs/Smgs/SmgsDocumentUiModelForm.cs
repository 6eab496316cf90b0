/*
 * Hosts the SMGS document editor. It creates the SMGS controller, wires that controller's state
 * and tab-stop events to the controls dispatcher, and supplies the layout descriptor. It also
 * opens a print dialog for the current row and disposes the controller's data source when the form
 * closes. After the controls are reloaded, the same handlers are attached again, followed by a
 * dispatcher update and a screen-element refresh.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Smgs.Print;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public SmgsDocumentUiModelForm(SmgsPackageManagerUiDispatcherItem dispatcherItem)
            : base(dispatcherItem)
        { }

        public override string Title
        {
            get { return Lang.GetString("SMGS"); }
        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        /// <summary>
        /// Both handlers forward to ControlsDispatcher: a state change calls Update(false), and a
        /// tab-stop refresh passes the sender if it is an IDocumentItem and null otherwise.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            SmgsDocumentUiModelController controller = new SmgsDocumentUiModelController(factory, document);
            controller.DocumentStateChanged += new EventHandler((sender, e) => ControlsDispatcher.Update(false));
            controller.TabStopRefresh += new EventHandler((sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e));

            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            // The as-cast yields null when a controller of another type is passed in.
            return new SmgsDocumentUiModelDescriptor(controller as SmgsDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();

            SmgsDocumentUiModelController controller = Controller as SmgsDocumentUiModelController;

            controller.DocumentStateChanged += new EventHandler((sender, e) => ControlsDispatcher.Update(false));
            controller.TabStopRefresh += new EventHandler((sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e));
            // The event handlers pass false, but this call passes true, and it runs before the
            // controller refreshes its screen elements.
            ControlsDispatcher.Update(true);

            controller.UpdateScreenElements();
        }

        public override void Print()
        {
            // The dialog content is built inside the callback from the form's current ORM row, and
            // only the first side is switched on in the print arguments.
            UiSystem.ShowDialog(() =>
            {
                SmgsDocument sourceDocument = Controller.OrmDataRow as SmgsDocument;

                SmgsDocumentPrintArgs args = SmgsDocumentPrintArgs.FromSmgs(sourceDocument);
                args.Print1stSide = true;

                SmgsPrintUiModelForm printForm = new SmgsPrintUiModelForm(sourceDocument, args);
                printForm.Initialize(Factory);

                return printForm.GetControl() as IUiForm;
            });
        }

        public override void Close()
        {
            // The form closes first and the data source is disposed afterwards; the casts fail if
            // the controller or its source is of another type.
            base.Close();

            ((OrmEntityRowCore)(Controller as SmgsDocumentUiModelController).DataSource).Dispose();
        }
    }
}
