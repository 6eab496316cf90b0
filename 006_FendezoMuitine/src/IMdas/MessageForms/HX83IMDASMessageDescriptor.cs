/*
 * Lays out the H83 enquiry form. It holds the MRN, procedure information code and exit date, and
 * the EORI numbers of the exit carrier, declarant and representative. It also holds the
 * representative status, and the actual exit and destination customs offices. The alternative
 * evidence list sits under a Proofs separator. Several fields use the controller's
 * enquiry-procedure controls instead of the exit office and carrier controls used by the H07 and
 * H47 layouts.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas.MessageForms
{
	public class HX83IMDASMessageDescriptor : Messages.IMDASMessageFormDescriptor
	{
		public HX83IMDASMessageDescriptor()
		{

		}

		public HX83IMDASMessageDescriptor (HxDocumentUiModelController controller) : base(controller)
		{

		}

		protected override void InitializeComponents()
		{
			this.controller.MrnTextBox.Width = 150;

			// These Add calls are not chained; a separate UiModelNextLine ends each of the first
			// two rows.
			Add(Lang.GetString("MRNLabel"), 1, false).Add(this.controller.MrnTextBox, false);
			Add(Lang.GetString("ProcedureInformationCode"), 1, false).Add(this.controller.EnquiryProcedureInformationCodePicker, false);
			Add(Lang.GetString("ExitDate"), 1, false).Add(this.controller.EnquiryProcedureExitDatePicker, false);
			Add(new UiModelNextLine(), false);
			Add(Lang.GetString("ExitCarrierEORI"), 1, false).Add(this.controller.EnquiryProcedureExitCarrierControls.EoriNrTextBox, false);
			Add(Lang.GetString("DeclarantEORI"), 1, false).Add(this.controller.DeclarantControls.EoriNrTextBox, false);
			Add(Lang.GetString("RepresentativeEORI"), 1, false).Add(this.controller.RepresentativeControls.EoriNrTextBox, false);
			Add(Lang.GetString("RepresentativeStatus"), 1, false).Add(this.controller.RepresentativeStatusPicker, false);
			Add(new UiModelNextLine(), false);
			Add(Lang.GetString("IsvykimoMuitinesIstaiga"), 1, false).Add(this.controller.EnquiryProcedureCustomsOfficeOfExitActualPicker, false); 
			Add(Lang.GetString("PaskirtiesIstaiga"), 1, false).Add(this.controller.CustomsOfficeOfExportPicker, false).Add(new UiModelNextLine(), false);
			Add(new UiModelGroupSeparator (Lang.GetString("Proofs")), false);
			Add(this.controller.AlternativeEvidenceListControl, false);
		}
	}
}
