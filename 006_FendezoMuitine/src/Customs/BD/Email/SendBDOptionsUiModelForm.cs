/*
 * Opens the e-mail server options on their own. It builds a PpmDataSource that creates a
 * BdPPMExporter through a delegate, wraps it in a SendBDUiModelController with SetOnlyOptions set,
 * and lays it out with SendBDOptionsUiModelDescriptor.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.PPMExport;
using System.Text;

namespace Fendezo.Muitine.Customs.BD.Email
{
    public class SendBDOptionsUiModelForm : UiModelSimpleEditForm
    {
        public SendBDOptionsUiModelForm()
        {
            UiFormStyle = UiFormStyle.Form;
            Text = Lang.GetString(Msg.EmailserverOptions);
        }

        public override void Initialize(Factory factory)
        {
            var dataSource = new PpmDataSource(() =>
            {
                return new BdPPMExporter();
            });
            // SetOnlyOptions is set here and again in GetController, so both construction paths
            // give an options-only controller.
            var controller = new SendBDUiModelController(factory, dataSource) { SetOnlyOptions = true};

            Initialize(controller);
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var controller = new SendBDUiModelController(factory, dataSource as PpmDataSource)
            {
                IsEditMode = true,
                SetOnlyOptions = true
            };
            return controller;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new SendBDOptionsUiModelDescriptor(Controller as SendBDUiModelController);
            descriptor.Initialize(Factory);

            return descriptor;
        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            // The minimum is 400x100, against 400x400 for the full send form.
            control.MinimumSize = new System.Drawing.Size(400, 100);
            return control;
        }
    }

}
