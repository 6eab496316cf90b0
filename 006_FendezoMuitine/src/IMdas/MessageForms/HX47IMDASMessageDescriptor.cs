/*
 * Lays out the H47 form from top to bottom. It holds the LRN and preparation date, the exit
 * carrier EORI and the actual exit office. Below them are the border transport data (gross mass,
 * transport mode, identification type, number and nationality). The goods list comes last, with a
 * link to add goods from the EMV list. Before placing anything, it makes the LRN box editable and
 * sets widths on three of the controller's controls.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas.MessageForms
{
	public class HX47IMDASMessageDescriptor : Messages.IMDASMessageFormDescriptor
	{
		public HX47IMDASMessageDescriptor()
		{

		}

		public HX47IMDASMessageDescriptor (HxDocumentUiModelController controller) : base(controller)
		{

		}

		protected override void InitializeComponents()
		{
			// These changes are made before the Add calls below, so the controls are already
			// editable and sized when they are placed.
			this.controller.LrnTextBox.ReadOnly = false;
			this.controller.LrnTextBox.Width = 200;
			this.controller.PreparationDateAndTimeDateBox.Width = 80;
			this.controller.ExitCarrierControls.EoriNrTextBox.Width = 150;
			Add(Lang.GetString("LRNLabel"), 1, false).Add(this.controller.LrnTextBox, false).Add(Lang.GetString("PresentationDate"), 1, false).Add(this.controller.PreparationDateAndTimeDateBox, false).Add(new UiModelNextLine(), false);
			Add(Lang.GetString("ExitCarrierEORI"), 1, false).Add(this.controller.ExitCarrierControls.EoriNrTextBox, false);
			Add(new UiModelGroupSeparator (), false);
			Add(Lang.GetString("AktualiIsvykimoIstaiga"), 1, false).Add(this.controller.CustomsOfficeOfExitActualPicker, false).Add(new UiModelNextLine(), false);
			Add(new UiModelGroupSeparator (Lang.GetString("TransportoDuomenysPasienyje")), false);
			Add(Lang.GetString("TotalBrutoCaption"), 1, false).Add(this.controller.ConsignmentsGrossMassTextBox, false).Add(new UiModelNextLine(), false);
			Add(Lang.GetString("TransportKind"), 1, false).Add(this.controller.ModeOfTransportAtBorderPicker, false).Add(Lang.GetString("IdentificationKind"), 1, false).Add(this.controller.ActiveBorderTransportMeansTypeOfIdentificationPicker, false);
			Add(Lang.GetString("Numeris"), 1, false).Add(this.controller.ActiveBorderTransportMeansIdentificationTextBox, false).Add(Lang.GetString("Salis"), 1, false).Add(this.controller.ActiveBorderTransportMeansNationalityPicker, false).Add(new UiModelNextLine(), false);
			Add(new UiModelGroupSeparator(Lang.GetString("PrekiuSarasas")), false);
			Add(this.controller.AddFromEMVlistLink, false).Add(new UiModelNextLine(), false);
			Add(this.controller.GoodsListSplitter, false);
		}
	}
}
