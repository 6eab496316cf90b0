/*
 * Lays out the organisation edit screen as two panels side by side. A left descriptor and the
 * right descriptor share this controller and Factory. A double panel pulls each panel's control
 * through a getter and keeps the left panel 500 wide.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgauzsEditUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgauzsEditUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController) { }

        protected override void InitializeComponents()
        {
            var OrgaUiModelController = controller as OrgaUiModelController;
            base.InitializeComponents();


            var leftDescriptor = new OrgauzsEditLeftUiModelDescriptor(controller);
            // Each sub-descriptor is initialised with the shared Factory before the double panel's
            // getters ask it for its control.
            leftDescriptor.Initialize(Factory);


            var rightDescriptor = new OrgauzsEditRightUiModelDescriptor(controller);
            rightDescriptor.Initialize(Factory);

            // The getters are lambdas, so each panel's control is only fetched when the double
            // panel calls them.
            Add(new UiModelDoublePanel(Factory) { LeftPanelGetter = () => leftDescriptor.GetControl(), RightPanelGetter = () => rightDescriptor.GetControl(),  LeftPanelWidth = 500 });
        }
    }
}
