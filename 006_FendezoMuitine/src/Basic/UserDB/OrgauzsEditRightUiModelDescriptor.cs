/*
 * Builds the right-hand panel of an organisation edit screen on top of the base layout. It adds a
 * row with the documents and guarantees buttons, each followed by its count box, and then a line
 * break. It then adds a remarks group with its text box and a logic-control warning group with the
 * warning text box, all taken from the shared OrgaUiModelController.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgauzsEditRightUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgauzsEditRightUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController) { }

        protected override void InitializeComponents()
        {
            var OrgaUiModelController = controller as OrgaUiModelController;
            // The base layout is built first, so every control added below comes after it in the
            // panel.
            base.InitializeComponents();

            Add(OrgaUiModelController.DokumentaiButton, false)
                .Add(OrgaUiModelController.DocumentsCountViewBox, false)
                .Add(OrgaUiModelController.GarantijosButton, false)
                .Add(OrgaUiModelController.GuaranteeCountViewBox,false)
                .Add(new UiModelNextLine(),false);

            Add(new UiModelGroupSeparator(Lang.GetString("Pastabos")));

            Add(OrgaUiModelController.PastabosUzsTextBox, false)
                .Add(new UiModelNextLine(),false);
            
            Add(new UiModelGroupSeparator(Lang.GetString("WarningForLogicControl")));

            Add(OrgaUiModelController.WarningTextBox, false);
        }
    }
}
