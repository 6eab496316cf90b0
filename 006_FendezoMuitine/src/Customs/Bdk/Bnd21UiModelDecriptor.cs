/*
 * Lays out the declarant block of Bnd11UiModelController over the bdkbnd21 bitmap. The top row
 * holds type, EORI and certificate fields with a picker button at its right end. Below come a
 * checkbox, title and address rows, and the AEO caption and code picker.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
	public class Bnd21UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<Bnd11UiModelController>
	{
		public Bnd21UiModelDecriptor(Bnd11UiModelController controller) : base(controller)
		{
		}

		[SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			BackgroundImage = BitmapResources.bdkbnd21;



			Add(controller.DeclarantControls.DeclarantTypeTextBox, new Rectangle(84, 0, 13, 17));
			Add(controller.DeclarantControls.EoriNrTextBox, new Rectangle(139, 0, 156, 16));
			// The top row runs left to right: EORI ends at 139 + 156 = 295, the certificate box
			// spans 316 to 392, and DeclarantPickerButton fills 392 to 400.
			Add(controller.DeclarantControls.DeclarantCertificateTextBox, new Rectangle(316, 0, 76, 16));

			Add(controller.DeclarantControls.Title1TextBox, new Rectangle(78, 33, 321, 17));
			Add(controller.DeclarantControls.AddressesWithOnePreviewRowContainerAndContactPerson, new Rectangle(78, 50, 321, 17));
			Add(controller.DeclarantControls.DeclarantPickerButton, new Rectangle(392, 1, 8, 13));
			Add(controller.DeclarantControls.IsDeclarantCheckBox, new Rectangle(36, 15, 20, 16));
			// Cleared once the checkbox is placed, so the Tab key skips it.
			controller.DeclarantControls.IsDeclarantCheckBox.TabStop = false;



			Add(controller.DeclarantControls.AeoCaptionBox, new Rectangle(325, 18, 27, 12));
			Add(controller.DeclarantControls.AeoCodePicker, new Rectangle(352, 16, 48, 21));
			// TabStop is only cleared when the controller supplies an AEO code picker.
			if (controller.DeclarantControls.AeoCodePicker!=null)
				controller.DeclarantControls.AeoCodePicker.TabStop = false;

		}
	}
}
