/*
 * Builds the additional goods-item data editor for a BD document and the pane form that hosts it.
 * The descriptor reads the declaration type (D001) and additional type (Ds4) from the owning
 * document's header and adds a different set of labelled rows for each case. The form makes the
 * controller editable only when the document can be saved. After the form loads, it sets the
 * caption and refreshes the control dispatcher whenever the document state changes.
 */
using System.Text;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;

using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas;
using System.Windows.Forms;
using System.Drawing;


namespace Fendezo.Muitine.Customs.Bd
{
	public class BdBisAdditionalDataUiModelDescriptor : UiModelDescriptor<BdBisAdditionalDataUiModelController>
	{
		public BdBisAdditionalDataUiModelDescriptor(BdBisAdditionalDataUiModelController controller) : base(controller)
		{

		}

		/// <summary>
		/// Shared label style for warnings: small 7-point text in dark red.
		/// </summary>
		private IUiControl GetWarningLabel(string text)
		{
			var label = controller.GetLabelControl(text, 7F); ;
			label.ForeColor = Color.DarkRed;
			return label;
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			// Both values are read once at layout time, so changing D001 or Ds4 later does not
			// rebuild these rows.
			var declarationType = controller.DataSource.Document.As<BD.BDDocument>().Header.D001.Value;
			var additionalDeclarationType = controller.DataSource.Document.As<BD.BDDocument>().Header.Ds4.Value;

			// Branches are tested in order, and in the second test && binds before ||, so it
			// matches IM with any Ds4 other than 6, or EK with Ds4 7 or 8. For example, EK with
			// Ds4 7 gets sender, destination with region, and licence rows; EK with Ds4 2 reaches
			// the EK branch; TR gets the transit rows. Any other type shows only the warning group
			// below.
			if (declarationType == "IM" && additionalDeclarationType == 6)
			{
				//Iskrovimo vieta
				this.Add(Lang.GetString("IskrovimoVieta")).Add(controller.IskrVieTextBox).Add(new UiModelNextLine());
			}
			else if (declarationType == "IM" || declarationType == "EK" && additionalDeclarationType.InList(7, 8))
			{
				//Išsiuntimo šalis
				this.Add(Lang.GetString("15aCountrySender")).Add(controller.D15A).Add(new UiModelNextLine());

				//Paskyrimo šalis ir nl
				this.Add(Lang.GetString("17aCountryReceiver")).Add(controller.D17A).Add(controller.RegionOfDestinationPicker).Add(new UiModelNextLine());

				//Licencijos series ir nr
				this.Add(Lang.GetString("SeriesInCultureLicense")).Add(controller.D44LeiNr).Add(new UiModelNextLine());
			}
			else if (declarationType == "EK")
			{
				//Saugumo elementai
				this.Add(Lang.GetString("SaugumoElementai")).Add(controller.SecurityRadioButton).Add(new UiModelNextLine());

				//JT UN DG klasifikus
				this.Add(Lang.GetString("JTUNDG")).Add(controller.UNDGPicker).Add(new UiModelNextLine());

                //S29TransportoIslaiduApmokejimoBudas
                this.Add(Lang.GetString("S29TransportoIslaiduApmokejimoBudas")).Add(controller.TranspMbPicker).Add(new UiModelNextLine());


                //Komisinio prekės numeris
                this.Add(controller.GetLabelControl(Lang.GetString("CommercialItemNo"), 7F)).Add(controller.KomRegNrTextBox).Add(new UiModelNextLine());

				//Išsiuntimo šalis
				this.Add(Lang.GetString("15aCountrySender")).Add(controller.D15A).Add(new UiModelNextLine());

				//Paskyrimo šalis ir nl
				this.Add(Lang.GetString("17aCountryReceiver")).Add(controller.D17A).Add(new UiModelNextLine());

				//Licencijos series ir nr
				this.Add(Lang.GetString("SeriesInCultureLicense")).Add(controller.D44LeiNr).Add(new UiModelNextLine());
			}
			else if (declarationType == "TR")
			{
				//Saugumo elementai
				this.Add(Lang.GetString("SaugumoElementai")).Add(controller.SecurityRadioButton).Add(new UiModelNextLine());

				//Tranzito procedura
				this.Add(Lang.GetString("TransitProcedure")).Add(controller.D013).Add(new UiModelNextLine());

				//JT UN DG klasifikus
				this.Add(Lang.GetString("JTUNDG")).Add(controller.UNDGPicker).Add(new UiModelNextLine());

				//Transporto išlaidų apmokėjimo būdas
				this.Add(Lang.GetString("TransportoIslaiduApmokejimoBudas")).Add(controller.TranspMbPicker).Add(new UiModelNextLine());

				//Išsiuntimo šalis
				this.Add(Lang.GetString("15aCountrySender")).Add(controller.D15A).Add(new UiModelNextLine());

				//Paskyrimo šalis ir nl
				this.Add(Lang.GetString("17aCountryReceiver")).Add(controller.D17A).Add(new UiModelNextLine());
			}

			// Added for every declaration type, after whichever branch ran.
			this.Add(new UiModelGroupSimple());
			this.Add(GetWarningLabel(Lang.GetString("additionalItemDataWarning"))).Add(new UiModelNextLine());
		}
	}

	public class BdBisAdditionalDataUiModelForm : MuitineEditForm
	{
		/// <summary>
		/// The descriptor factory receives the controller created by GetController and casts it to
		/// the additional data controller.
		/// </summary>
		public BdBisAdditionalDataUiModelForm() : base(controller => new BdBisAdditionalDataUiModelDescriptor(controller as BdBisAdditionalDataUiModelController))
		{
			UiFormStyle = Klevas.Core.Controls.UiFormStyle.PaneEditor;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			// If the row is not a BDGood, document is null; the constructor still receives it, and
			// the null-conditional chain leaves IsEditMode false.
			var document = dataSource as BD.Goods.BDGood;

			// IsEditMode is true only when the good has a BD document whose CanSave is true; a
			// missing good or document gives read-only mode.
			var controller = new BdBisAdditionalDataUiModelController(factory, document)
			{
				IsEditMode = document?.Bd?.CanSave ?? false
			};

			return controller;
		}

		public override void SetStyle(IUiForm form)
		{
			base.SetStyle(form);
		}

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();

			var formController = Controller as BdBisAdditionalDataUiModelController;
			// Assumes the controller is the additional data controller; any other type makes
			// formController null and this line throws.
			UiForm.Text = formController.GetFormCaption();

			// Later document state changes refresh controls with false, while the initial refresh
			// after load passes true.
			formController.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
			ControlsDispatcher.Update(true);
		}
	}
}
