/*
 * Fills the right panel of the orgadek edit form. It adds a guarantees button beside a guarantee
 * count view, then a notes group and a logic-control warning group, each holding its text box. The
 * final warning box is not followed by a line break.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgadekEditRightUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgadekEditRightUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController) { }

        protected override void InitializeComponents()
        {
            OrgaUiModelController classificationController = controller as OrgaUiModelController;
            base.InitializeComponents();

            Add(classificationController.GarantijosButton).Add(classificationController.GuaranteeCountViewBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator(Lang.GetString("Pastabos"))).Add(classificationController.PastabosDekTextBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator(Lang.GetString("WarningForLogicControl"))).Add(classificationController.WarningTextBox);
        }
    }
}
