using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Emv.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The settings of the EMV gateway's connections: the gateway's own, then NTKS and MDAS when
    /// the gateway has them.
    /// </summary>
    public class EmvParametersUiModelDescriptor : UiModelDescriptor<EmvParametersUiModelController>
    {
        public EmvParametersUiModelDescriptor()
        {
        }

        public EmvParametersUiModelDescriptor(EmvParametersUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            var main = controller.EmvMain;
            Add(main.ServiceAddressTextBox);
            Add(main.TinTextBox);
            Add(main.UserTextBox);
            Add(main.PasswordTextBox);
            Add(main.SslCertTextBox);
            Add(main.CustomsPicker);
            Add(main.UserForMessageTextBox);
            Add(main.ListRefreshIntervalTextBox);
            Add(main.AutomaticRefreshCheckBox);
            Add(main.NewRecordsUpCheckBox);
            Add(main.ShowDocumentInHTMLcheckBox);
            Add(main.IMDASActivateCheckBox);
            Add(main.NTKSActivateCheckBox);
            Add(main.GVSActivateCheckBox);
            Add(main.UseProxyCheckBox);
            Add(main.UseWindowsProxyCheckBox);
            Add(main.ProxyBypassCheckBox);
            Add(main.ProxyAddressTextBox);
            Add(main.ProxyUserTextBox);
            Add(main.ProxyPasswordTextBox);
            if (controller.NtksController != null)
            {
                Add(new UiModelGroupSeparator());
                Add(controller.NtksController.IsActiveCheckBox);
                Add(controller.NtksController.ServiceAddressTextBox);
                Add(controller.NtksController.UserTextBox);
                Add(controller.NtksController.PasswordTextBox);
            }
            if (controller.MdasController != null)
            {
                Add(new UiModelGroupSeparator());
                Add(controller.MdasController.IsActiveCheckBox);
                Add(controller.MdasController.CertificatePicker);
                Add(controller.MdasController.CertificateWarningTextBox);
                Add(controller.MdasController.ContactPersonTextBox);
                Add(controller.MdasController.ContactEmailTextBox);
                Add(controller.MdasController.ContactPhoneTextBox);
                Add(controller.MdasController.ContactServerTextBox);
                Add(controller.MdasController.ContactPortTextBox);
            }
        }
    }
}
