/*
 * Lays out the EMV settings form as a single column of controls taken from the controller.
 * InitializeComponents first lets the base add its components. It then adds each control of
 * controller.EmvMain, followed by a UiModelNextLine, so every control gets its own line. The NTKS
 * and MDAS blocks are added only when their sub-controllers exist, and each one starts with a
 * group separator. The order of the Add calls is the order in which the controls appear on the
 * form.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Emv.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The settings of the EMV gateway's connections, one a line: the gateway's own, then NTKS and
    /// MDAS when the gateway has them.
    /// </summary>
    public class EmvParametersUiModelDescriptor : UiModelDescriptor<EmvParametersUiModelController>
    {
        /// <summary>
        /// Sets no controller here, yet InitializeComponents reads controller.EmvMain, so a
        /// controller must be available before that method runs.
        /// </summary>
        public EmvParametersUiModelDescriptor()
        {
        }

        /// <summary>
        /// EmvParametersUiModelForm calls this with an as-cast controller, so a controller of
        /// another type arrives here as null.
        /// </summary>
        public EmvParametersUiModelDescriptor(EmvParametersUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            // Called first, so anything the base adds comes before the gateway's controls.
            base.InitializeComponents();
            var main = controller.EmvMain;
            // Add returns the descriptor, which lets the UiModelNextLine be chained after each
            // control to end its line.
            Add(main.IsActiveCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.ServiceAddressTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.TinTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.UserTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.PasswordTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.SslCertTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.CustomsPicker, false).Add(new UiModelNextLine(), false);
            Add(main.UserForMessageTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.ListRefreshIntervalTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.AutomaticRefreshCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.NewRecordsUpCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.ShowDocumentInHTMLcheckBox, false).Add(new UiModelNextLine(), false);
            // The IMDAS, NTKS and GVS activation checkboxes belong to the gateway's own block. The
            // NTKS and MDAS connection details below come from their own controllers.
            Add(main.IMDASActivateCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.NTKSActivateCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.GVSActivateCheckBox, false).Add(new UiModelNextLine(), false);
            // The proxy settings come next: the two proxy checkboxes and the bypass checkbox, then
            // the address and the credentials.
            Add(main.UseProxyCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.UseWindowsProxyCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.ProxyBypassCheckBox, false).Add(new UiModelNextLine(), false);
            Add(main.ProxyAddressTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.ProxyUserTextBox, false).Add(new UiModelNextLine(), false);
            Add(main.ProxyPasswordTextBox, false).Add(new UiModelNextLine(), false);
            // A null NtksController leaves out the whole NTKS block, separator included.
            if (controller.NtksController != null)
            {
                Add(new UiModelGroupSeparator());
                Add(controller.NtksController.IsActiveCheckBox, false).Add(new UiModelNextLine(), false);
                Add(controller.NtksController.ServiceAddressTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.NtksController.UserTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.NtksController.PasswordTextBox, false).Add(new UiModelNextLine(), false);
            }
            // The same rule applies to MDAS, so the form shows zero, one or two extra groups below
            // the gateway's settings.
            if (controller.MdasController != null)
            {
                Add(new UiModelGroupSeparator());
                Add(controller.MdasController.IsActiveCheckBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ServiceAddressTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.TinTextBox, false).Add(new UiModelNextLine(), false);
                // The certificate picker is followed by its warning text box, and then by the
                // contact fields.
                Add(controller.MdasController.CertificatePicker, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.CertificateWarningTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ContactPersonTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ContactEmailTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ContactPhoneTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ContactServerTextBox, false).Add(new UiModelNextLine(), false);
                Add(controller.MdasController.ContactPortTextBox, false).Add(new UiModelNextLine(), false);
            }
        }
    }
}
