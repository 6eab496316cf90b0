using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Mdas
{
    /// <summary>
    /// Edits an MDAS representative (an MdasRepresentativeData).
    /// </summary>
    public class RepresentativeUiModelForm : MuitineEditForm
    {
        public RepresentativeUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null)
            : base(descriptorGetter ?? (controller => new RepresentativeUiModelDescriptor(controller as RepresentativeUiModelController)))
        {
        }

        protected override string GetCaption()
        {
            return Lang.GetString("Atstovas");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new RepresentativeUiModelController(factory, dataSource) { IsEditMode = true };
        }

        /// <summary>
        /// The form that asks what a new certificate is generated for (the person, the company,
        /// the mail address and the password of the .p12); descriptorGetter null gives that layout.
        /// </summary>
        public static RepresentativeUiModelForm GetX509CertificateForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter)
        {
            return new RepresentativeUiModelForm(descriptorGetter ?? (controller => new X509CertificateUiModelDescriptor(controller as RepresentativeUiModelController)));
        }
    }
}
