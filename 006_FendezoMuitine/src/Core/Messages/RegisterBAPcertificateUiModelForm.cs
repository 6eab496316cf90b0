using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Bap;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Registers a representative's (BAP) certificate for a customs system.
    /// </summary>
    public class RegisterBAPcertificateUiModelForm : MuitineEditForm
    {
        private readonly CustomsSystemName system;

        public RegisterBAPcertificateUiModelForm(CustomsSystemName system) : base(controller => new CreateBAPcertificateUiModelDescriptor(controller as CreateBAPcertificateUiModelController))
        {
            this.system = system;
        }

        /// <summary>
        /// The wizard's fields are no database row: the certificate it registers goes into the
        /// parameters.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new CreateBAPcertificateUiModelController(factory, dataSource as MdasRepresentativeData, system) { IsEditMode = true, IsDatabaseRowEditMode = false };
        }
    }
}
