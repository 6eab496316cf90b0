/*
 * Lays out the right panel of the organisation edit form. A first row holds the documents and
 * guarantees buttons, each with its count box. It is followed by the responsible-person group, a
 * notes section and a logic-control warning section.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgalieEditRightUiModelDescriptor : OrgaEditUiModelDescriptor
    {
        public OrgalieEditRightUiModelDescriptor(IUiModelController controller) : base(controller as OrgaUiModelController)
        {
        }
        protected override void InitializeComponents()
        {
            // The controller is read as OrgaUiModelController to reach its buttons and text boxes.
            OrgaUiModelController x = controller as OrgaUiModelController;
            base.InitializeComponents();

            // Add calls chain, so this row is closed by the UiModelNextLine at its end.
            Add(x.DokumentaiButton, false).Add(x.DocumentsCountViewBox, false).Add(x.GarantijosButton,false).Add(x.GuaranteeCountViewBox, false).Add(new UiModelNextLine(), false);

            AddResponsiblePersonComponents();


            Add(new UiModelGroupSeparator(Lang.GetString("Pastabos")), false);
            Add(x.PastabosTextBox, false).Add(new UiModelNextLine(), false);

            Add(new UiModelGroupSeparator(Lang.GetString("WarningForLogicControl")), false);
            Add(x.WarningTextBox, false);

        }     
      
    }
}
