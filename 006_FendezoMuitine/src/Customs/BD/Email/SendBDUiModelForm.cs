/*
 * Shows the full send dialog over a PpmDataSource whose exporter is a BdPPMExporter, laid out by
 * SendBDUiModelDescriptor. The command panel gets an extra bottom row holding the controller's
 * options button, and the accept button is captioned for sending e-mail. When the form is shown,
 * it looks up the active customs document and closes itself with a warning if that is not a
 * BDDocument.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.PPMExport;

namespace Fendezo.Muitine.Customs.BD.Email
{
    public class SendBDUiModelForm : UiModelSimpleEditForm
    {
        public SendBDUiModelForm()
        {
            UiFormStyle = UiFormStyle.Form;
            Text = Lang.GetString(Msg.ImportExportPPM);
        }

        public override void Initialize(Factory factory)
        {
            var dataSource = new PpmDataSource(() =>
            {
                return new BdPPMExporter();
            });
            var controller = new SendBDUiModelController(factory, dataSource);

            Initialize(controller);
        }
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // Unlike in the options form, SetOnlyOptions is left at its default here.
            var controller = new SendBDUiModelController(factory, dataSource as PpmDataSource)
            {
                IsEditMode = true,

            };
            return controller;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new SendBDUiModelDescriptor(Controller as SendBDUiModelController);
            descriptor.Initialize(Factory);

            return descriptor;
        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            control.MinimumSize = new System.Drawing.Size(400, 400);
            return control;
        }

        protected override IUiContainer GetCommandsPanel()
        {
            // The bottom control is assigned before base.GetCommandsPanel builds the panel, and
            // the accept caption is changed after that call.
            AdditionalBottomControl = GetBottomControl();

            var panel = base.GetCommandsPanel();
            AcceptButton.Text = Lang.GetString(Msg.SendEmail);

            return panel;
        }

        private IUiControl GetBottomControl()
        {
            var bottomPanel = Factory.UserInterface.Containers.InputContainer;
            
            // A 1x1 input container holding only the options button, 17 pixels high.
            bottomPanel.Initialize(1, 1);

            bottomPanel.AddControl((Controller as SendBDUiModelController).OptionsButton);
            bottomPanel.Height = 17;
            return bottomPanel;
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            // The as cast yields null both when there is no active document and when that document
            // is some other type. Either case warns and closes the form.
            var document = (((Klevas.ModuleEngineCore)MuitineApplication.Environment.CustomsModule).Factory as ModelCommandsFactory).GetActiveMuitineDocument() as BDDocument;
            if (document == null)
            {
                UiWarnBox.Show(Lang.GetString(Msg.CurrentDocumentIsNotFound),
                                "\\?\\!&Ok", "", UiMessageBoxIcon.Warning, false);
                Close();
            }
        }
    }
}
