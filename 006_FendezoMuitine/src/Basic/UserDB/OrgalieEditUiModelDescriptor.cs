/*
 * Builds the full organisation edit form by placing the left and right descriptors side by side in
 * a double panel. Both descriptors share this form's controller.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{


    public class OrgalieEditUiModelDescriptor : OrgaEditUiModelDescriptor
    {


        public OrgalieEditUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            var x = controller as OrgaUiModelController;

            base.InitializeComponents();


            OrgalieEditLeftUiModelDescriptor leftDescriptor = new OrgalieEditLeftUiModelDescriptor(controller);
            leftDescriptor.Initialize(Factory);

            OrgalieEditRightUiModelDescriptor rightDescriptor = new OrgalieEditRightUiModelDescriptor(controller);
            rightDescriptor.Initialize(Factory);

            // The panels are passed as getters, so each side's control is built when the double
            // panel asks for it; the left side is given a width of 500.
            Add(new UiModelDoublePanel(Factory) { LeftPanelGetter = () => leftDescriptor.GetControl(), RightPanelGetter = () => rightDescriptor.GetControl(), LeftPanelWidth=500 } , false);
        }



    }
}
