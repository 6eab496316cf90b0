/*
 * Lays out a left edit panel: the base descriptor initializes first, then the codes, name,
 * address, responsible-person and account groups are added in that order.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification.Dokumentai;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgauzsEditLeftUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        /// <summary>
        /// The controller is cast with as, so a non-OrgaUiModelController reaches the base as null.
        /// </summary>
        public OrgauzsEditLeftUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            OrgaUiModelController orga = this.controller as OrgaUiModelController;
            // The base setup runs before the groups are added, so they follow whatever it sets up.
            base.InitializeComponents();
            AddCodesComponents();
            AddNameComponents();
            AddAddressComponents();
            AddResponsiblePersonComponents();
            AddAccountComponents();

        }
    }
}
