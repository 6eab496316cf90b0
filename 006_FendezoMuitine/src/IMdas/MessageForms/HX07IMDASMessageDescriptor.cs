/*
 * Lays out the H07 form in three titled groups, all using controls from the shared document
 * controller. The groups are arrival data (editable MRN and arrival notification date), the actual
 * customs office of exit, and the carrier's EORI number with its LT and UZ buttons.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas.MessageForms
{
	public class HX07IMDASMessageDescriptor : Messages.IMDASMessageFormDescriptor
	{
		public HX07IMDASMessageDescriptor()
		{

		}

		public HX07IMDASMessageDescriptor (HxDocumentUiModelController controller) : base(controller)
		{

		}

		protected override void InitializeComponents()
		{
			Add(new UiModelGroupSeparator(Lang.GetString("AtvykimoDuomenys")), false);
			// Each Add returns an object that accepts further Add calls. This lets a label, its
			// control and the UiModelNextLine row break be chained into one row.
			Add("MRN:", 1, false).Add(this.controller.EditableMrnTextBox, false)
				.Add(Lang.GetString("DataLaikas") + ":", 1, false).Add(this.controller.ArrivalNotificationDateBox, false).Add(new UiModelNextLine(), false);
			Add(new UiModelGroupSeparator(Lang.GetString("IsvykimoMuitinesIstaiga")), false);
			Add(Lang.GetString("Kodas") + ":", 1, false).Add(this.controller.CustomsOfficeOfExitActualPicker, false).Add(new UiModelNextLine(), false);
			Add(new UiModelGroupSeparator(Lang.GetString("Vezejas")), false);
			Add(Lang.GetString("EORI") + ":", 1, false).Add(this.controller.ExitCarrierControls.EoriNrTextBox, false)
				.Add(this.controller.ExitCarrierControls.LtButton, false)
				.Add(this.controller.ExitCarrierControls.UzButton, false).Add(new UiModelNextLine(), false);
		}
	}
}
