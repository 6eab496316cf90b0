/*
 * Controller for the main EMV trader parameters. It adds a certificate registration step and
 * reloads the stored signing certificate before each UI refresh.
 */
using Fendezo.MDAS;
using Fendezo.Muitine.Bap;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Muitine.Emv.Messages
{
    public class EmvMainParametersUiModelController : TraderParametersUiModelController<EmvParameters>
    {
        public EmvMainParametersUiModelController()
            : base()
        {
        }

        public EmvMainParametersUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine)
        {
        }

        /// <summary>
        /// Opens the registration dialog for the Emvartai system with contract-only representative
        /// data. Base certificate generation runs after the dialog closes, whatever its result.
        /// Errors from either step are shown rather than thrown.
        /// </summary>
        public override void CertificateGenerate()
        {
            MdasRepresentativeData data = new MdasRepresentativeData();
            data.DataKind = RepresentativeDataKind.RepresentativeContractOnly;

            RegisterBAPcertificateUiModelForm editForm = new RegisterBAPcertificateUiModelForm(Customs.Messages.CustomsSystemName.Emvartai);
            editForm.Initialize(base.Factory, data);
            try
            {
                IUiForm form = editForm.GetControl() as IUiForm;
                form.UiShowDialog();

                base.CertificateGenerate();
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
        public override void UpdateUi()
        {

            // A fresh EmvParameters is initialised so that the stored SignCert is copied into the
            // bound data before the base refresh draws it.
            EmvParameters parameters = new EmvParameters();
            parameters.Initialize();

            dataSource.SignCert = parameters.SignCert;


            base.UpdateUi();
        }
    }
}
