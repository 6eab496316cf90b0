/*
 * Builds the orgadek edit form as a two-panel layout, with a 500-wide left panel. The left and
 * right descriptors share this descriptor's controller, so both panels edit the same controls'
 * data.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgadekEditUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgadekEditUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            OrgaUiModelController classificationController = controller as OrgaUiModelController;
            base.InitializeComponents();

            // Both child descriptors are initialized here with the same Factory. Their controls
            // are taken only when the double panel calls the getters.
            var leftDescriptor = new OrgadekEditLeftUiModelDescriptor(controller);
            leftDescriptor.Initialize(Factory);
            var rightDescriptor = new OrgadekEditRightUiModelDescriptor(controller);
            rightDescriptor.Initialize(Factory);
            Add(new UiModelDoublePanel(Factory)
                {
                    LeftPanelGetter = () => leftDescriptor.GetControl(),
                    RightPanelGetter = () => rightDescriptor.GetControl(),
                    LeftPanelWidth = 500
                }
            );
        }
    }
}
