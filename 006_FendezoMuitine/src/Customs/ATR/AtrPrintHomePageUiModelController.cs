/*
 * Builds the screen for the ATR title-page print settings. The controller wraps an AtrParameters
 * row and lazily creates a caption and a font picker, both tied to ATR_FontName. The descriptor
 * forces edit mode after base setup. The form gets its controller from the document's
 * AtrHomePageParameters, refreshes ControlsDispatcher whenever the controller reports a state
 * change, and opens a print dialog built from the current parameters. InitializeControls must run
 * before either control property is read, because the Lazy fields are only assigned there.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Print;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Customs.ATR.Print;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrPrintHomePageUiModelController : MuitineDocumentUiModelController<AtrParameters>
    {
        /// <summary>
        /// Stays null until InitializeControls runs, so SriftasCaption throws if it is read before
        /// that call.
        /// </summary>
        private System.Lazy<IUiControl> sriftasCaption;

        private System.Lazy<IUiControl> sriftasPickerBox;

        public AtrPrintHomePageUiModelController()
            : base() { }


        public AtrPrintHomePageUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory,dataEngine)
        {
            // The cast throws if dataEngine is not an AtrParameters. The picker bindings below
            // read dataSource when they are first built.
            dataSource = (AtrParameters)dataEngine;
        }
     

        public IUiControl SriftasCaption
        {
            get { return sriftasCaption.Value; }
        }

        public IUiControl SriftasPickerBox
        {
            get { return sriftasPickerBox.Value; }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Lazy construction defers building the control until SriftasCaption is first read.
            sriftasCaption = new Lazy<IUiControl>(() =>
            {
                return GetDocumentCaption(Lang.GetString("SriftasTituliniameLape"),10, 0);


            });

            sriftasPickerBox = new Lazy<IUiControl>(() =>
            {
                var picker = new FontUiModelPicker();
                // The picker and the control it returns are both bound to ATR_FontName on the same
                // row, so a font chosen on screen is written back into the parameters.
                picker.SetBinding(dataSource, nameof(AtrParameters.ATR_FontName));
                picker.Initialize(Factory);

                var control = (IUiBindableControl)picker.GetControl();
                control.SetBinding(dataSource, nameof(AtrParameters.ATR_FontName));
                control.Width = 200;
                return control;
            });
        }

    }
 
    public class AtrPrintHomePageUiModelDescriptor : MuitineDocumentUiModelDescriptor<AtrPrintHomePageUiModelController>
    {
        public AtrPrintHomePageUiModelDescriptor(AtrPrintHomePageUiModelController controller) : base(controller)
        {
        }
        public AtrPrintHomePageUiModelDescriptor() : base()
        {
        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Because this runs after base.InitializeComponents, it overrides any edit-mode value
            // the base setup assigned.
            this.controller.IsEditMode = true;
        }
    }

    public class AtrPrintHomePageUiModelForm : MuitineDocumentUiModelForm
    {
        public AtrPrintHomePageUiModelForm(AtrPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem) { }

        public override string Title => "ATR";
        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            // The document must be an AtrDocument. Otherwise the as cast gives null and reading
            // AtrHomePageParameters throws.
            var controller = new AtrPrintHomePageUiModelController(factory, (document as AtrDocument).AtrHomePageParameters);
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            controller.IsEditMode = true;
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new AtrPrintHomePageUiModelDescriptor(controller as AtrPrintHomePageUiModelController);
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            var myController = Controller as AtrPrintHomePageUiModelController;
            // After a reload, a refresh handler is attached to the controller now held by
            // Controller. The dispatcher is then updated with true and the screen elements are
            // refreshed.
            myController.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            ControlsDispatcher.Update(true);
            myController.UpdateScreenElements();
        }

        public override bool IsFormAvailable()
        {
            // The form is offered only when its dispatcher item carries a data source.
            return DispacherItem.DataSource != null;
        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            control.BackColor = System.Drawing.Color.White;
            return control;
        }

        public override void Print()
        {
            // ShowDialog receives a builder lambda, so the print form is created from whatever row
            // the controller holds when the dialog opens.
            UiSystem.ShowDialog(()=> {
                var parameters = Controller.OrmDataRow as AtrParameters;
                // The print arguments are derived from the AtrDocument that owns the current
                // parameters.
                var args = AtrDocumentPrintArgs.FromAtr(parameters.AtrDocument);
                var result = new AtrPrintUiModelForm(parameters.AtrDocument, args);
                result.Initialize(Factory);
                return result.GetControl() as IUiForm;
            });
        }
    }
}
