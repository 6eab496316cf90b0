/*
 * Lays out the certificate fields of a RepresentativeUiModelController: name, last name, company
 * name and e-mail, then a group separator, then password and confirmation. Each box is followed by
 * a line break.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Mdas
{
    /// <summary>
    /// The data a representative's certificate is generated from.
    /// </summary>
    public class X509CertificateUiModelDescriptor : UiModelDescriptor<RepresentativeUiModelController>
    {
        public X509CertificateUiModelDescriptor()
        {
        }

        public X509CertificateUiModelDescriptor(RepresentativeUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // IsEditMode is set before any box is added, whatever mode the controller had before.
            controller.IsEditMode = true;
            Add(controller.NameTextBox).Add(new UiModelNextLine());
            Add(controller.LastNameTextBox).Add(new UiModelNextLine());
            Add(controller.CompanyNameTextBox).Add(new UiModelNextLine());
            Add(controller.EmailTextBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator());
            Add(controller.PasswordTextBox).Add(new UiModelNextLine());
            Add(controller.ConfirmPasswordTextBox).Add(new UiModelNextLine());
        }
    }
}
