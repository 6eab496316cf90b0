/*
 * Lays out the left panel of the organisation edit form. After the base components, it adds the
 * code, name, address, contact and account groups in that order.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgalieEditLeftUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgalieEditLeftUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            AddCodesComponents();
            AddNameComponents();
            AddAddressComponents();
            AddContactsComponents();
            AddAccountComponents();

        }
    }
}
