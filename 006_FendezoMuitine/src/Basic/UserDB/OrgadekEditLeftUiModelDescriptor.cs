/*
 * Fills the left panel of the orgadek edit form. After the base components it adds, in order, the
 * representative, codes, name, address and bank groups from the shared helpers.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgadekEditLeftUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgadekEditLeftUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController) { }

        protected override void InitializeComponents()
        {
            OrgaUiModelController classificationController = controller as OrgaUiModelController;
            base.InitializeComponents();

            AddResponsiblePersonComponents();
            AddCodesComponents();
            AddNameComponents();
            AddAddressComponents();
            AddAccountComponents();
        }
    }
}
