/*
 * Builds the layout of the additional-data edit view for a declaration, choosing which controller
 * controls to show from the header's D001 code and its Ds4 number. Most rows are a caption added
 * with Add, then one or more controls from BdAdditionalDataUiModelController, then a
 * UiModelNextLine. Separators and simple groups start new blocks. The controller creates and binds
 * the controls, so this descriptor only decides which appear and in what order.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
	public class BdAdditionalDataUiModelDescriptor : UiModelDescriptor<BdAdditionalDataUiModelController>
	{
		public BdAdditionalDataUiModelDescriptor(BdAdditionalDataUiModelController controller) : base(controller) { }

		/// <summary>
		/// Runs the base setup first, then appends rows. Branch order matters: the Ds4-specific
		/// tests come before the plain D001 tests, so an IM declaration with Ds4 6, 7 or 8 never
		/// reaches the generic IM branch.
		/// </summary>
		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			var l_d001_value = ((BdDocumentGroup)controller.DataSource).Bd.Header.D001.Value;
			var ds4 = ((BdDocumentGroup)controller.DataSource).Bd.Header.Ds4.Value;
			// Example: D001 "IM" with Ds4 6 shows only the unloading place and the supervising
			// office. D001 "EK" with Ds4 6 fails this test and falls through to the EK branch.
			if (l_d001_value == "IM" && ds4 == 6)
			{
				Add(Lang.GetString("IskrovimoVieta"), 1).Add(controller.IskrVieTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("PriziurintiMuitinesIstaiga"), 1).Add(controller.PerPrizIstPicker).Add(new UiModelNextLine());
			}
			else if (l_d001_value.InList(new[] { "IM", "EK" }) && ds4 == 7)
			{
			}
			else if (l_d001_value.InList(new[] { "IM", "EK" }) && ds4 == 8)
			{
				// Periodic declaration block: the part number with a last-part choice, the period
				// start and end dates, LRN and MRN with wider controls, then the supervising
				// office and the customs debt date.
				Add(new UiModelGroupSeparator(Lang.GetString("PeriodineDeklaracija")));
				Add(Lang.GetString("DaliesEilesNumeris"), 1).Add(controller.PerPartTextBox)
					.Add(Lang.GetString("PaskutineDalis"), 1).Add(controller.PerLastParRadioButton)
					.Add(new UiModelNextLine());

				Add(Lang.GetString("PradziosData"), 1).Add(controller.PerStartDateBox)
					.Add(Lang.GetString("PabaigosData"), 1).Add(controller.PerEndDateBox)
					.Add(new UiModelNextLine());

				Add(new UiModelGroupSimple());
				Add("LRN", 1).Add(controller.PerLrnTextBox, 2).Add(new UiModelNextLine());

				Add("MRN", 1).Add(controller.PerMrnTextBox, 2).Add(new UiModelNextLine());

				Add(new UiModelGroupSeparator());
				Add(Lang.GetString("PriziurintiMuitinesIstaiga"), 1).Add(controller.PerPrizIstPicker).Add(new UiModelNextLine());

				Add(Lang.GetString("SkolosMuitineiData"), 1).Add(controller.CustomsDebtDateBox).Add(new UiModelNextLine());
			}
			else if (l_d001_value == "IM")
			{
				Add(Lang.GetString("SkolosMuitineiData"), 1).Add(controller.CustomsDebtDateBox).Add(new UiModelNextLine());

				// The null-conditional chain treats a missing controller, data source or Bd as
				// false, which leaves the supervising office row out. This branch uses
				// SupervisingCustomsOfficePicker, not the PerPrizIstPicker used for Ds4 6 and 8.
				if (controller?.DataSource?.Bd?.IsIMdas == true)
				{
					Add(Lang.GetString("PriziurintiMuitinesIstaiga"), 1).Add(controller.SupervisingCustomsOfficePicker).Add(new UiModelNextLine());
				}
			}
			
			else if (l_d001_value == "EK")
            {
				Add(Lang.GetString("SaugumoElementai"), 1).Add(controller.SecurityRadioButton).Add(new UiModelNextLine());

				Add("S29. " + Lang.GetString("TransportoIslaiduApmokejimoBudas"), 1).Add(controller.TranspMbPicker).Add(new UiModelNextLine());

				Add("S32. " + Lang.GetString("YpatinguAplinkybiuRodiklis"), 1).Add(controller.YpatAplPicker).Add(new UiModelNextLine());

				Add("S13." + Lang.GetString("SaliuTeritorijaVezamosPrekes"), 1).Add(controller.TranzSalTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("KomercinesPrekiuSiuntosNr"), 1).Add(controller.KomRegNrTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("SkolosMuitineiData"), 1).Add(controller.CustomsDebtDateBox).Add(new UiModelNextLine());

				if (controller?.DataSource?.Bd?.IsIMdas == true)
				{
					Add(Lang.GetString("PriziurintiMuitinesIstaiga"), 1).Add(controller.SupervisingCustomsOfficePicker).Add(new UiModelNextLine());

					// The width is set before the control is added, so the layout receives the
					// narrowed EORI box. The carrier block here uses D50CarrierControls, while the
					// TR branch uses CarrierControls.
					controller.D50CarrierControls.EoriNrTextBox.Width = 150;
					Add(new UiModelGroupSeparator(Lang.GetString("Vezejas")));
					Add(Lang.GetString("EORIKodas"), 1).Add(controller.D50CarrierControls.EoriNrTextBox).Add(controller.D50CarrierControls.LtButton).Add(controller.D50CarrierControls.UzButton).Add(new UiModelNextLine());
				}
			}
			else if (l_d001_value == "TR")
			{
				Add(Lang.GetString("SaugumoElementai"), 1).Add(controller.SecurityRadioButton).Add(new UiModelNextLine());

				Add(Lang.GetString("TransportoIslaiduApmokejimoBudas"), 1).Add(controller.TranspMbPicker).Add(new UiModelNextLine());

				Add(Lang.GetString("YpatinguAplinkybiuRodiklis"), 1).Add(controller.YpatAplPicker).Add(new UiModelNextLine());

				Add(Lang.GetString("SaliuTeritorijaVezamosPrekes"), 1).Add(controller.TranzSalTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("VersloRegistracijosNr"), 1).Add(controller.KomRegNrTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("GabenimoRegistracijosNr"), 1).Add(controller.GabRegNrTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("PakrovimoVieta"), 1).Add(controller.PakrVieTextBox).Add(new UiModelNextLine());

				Add(Lang.GetString("IskrovimoVieta"), 1).Add(controller.IskrVieTextBox).Add(new UiModelNextLine());

				// Carrier block: the EORI code with its two buttons, then the name over two lines
				// and the address. The second name line and the country, postcode and city row use
				// an empty caption so they line up under the caption above.
				Add(new UiModelGroupSeparator(Lang.GetString("Vezejas")));
				Add(Lang.GetString("EORIKodas"), 1).Add(controller.CarrierControls.EoriNrTextBox).Add(controller.CarrierControls.LtButton).Add(controller.CarrierControls.UzButton).Add(new UiModelNextLine());

				Add(new UiModelGroupSimple());
				Add(Lang.GetString("Pavadinimas"), 1).Add(controller.CarrierControls.Title1TextBox, 3).Add(new UiModelNextLine());

				Add("", 1).Add(controller.CarrierControls.Title2TextBox, 3).Add(new UiModelNextLine());

				Add(Lang.GetString("Adresas"), 1).Add(controller.CarrierControls.StreetModelControl, 3).Add(new UiModelNextLine());

				// The city width is fixed before the final row is added. That row has no trailing
				// UiModelNextLine because nothing follows it.
				controller.CarrierControls.CityModelControl.Width = 240;
				Add("", 1).Add(controller.CarrierControls.CountryModelControl).Add(controller.CarrierControls.ZipModelControl).Add(controller.CarrierControls.CityModelControl);
			}
		}
	}
}
