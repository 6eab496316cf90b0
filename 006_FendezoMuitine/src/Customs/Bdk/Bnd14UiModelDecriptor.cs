/*
 * Draws the receiver and sender party blocks, a registration number, a transport document number
 * and seal fields over the bdkbnd14 bitmap. The controls come from the Bnd11, Bnd23, Bnd14 and Bdk
 * sub-controllers of one BdDocumentUiModelController. Both party blocks use the same control set
 * at the same x positions, with the sender block shifted 103 pixels down; for example,
 * EoriNrTextBox sits at y 2 for the receiver and y 105 for the sender. After placement, each AEO
 * code picker that exists is removed from the tab order.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Bnd14UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd14UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.bdkbnd14;
            // Receiver block: ListRunner on the left, an EORI box with two 17-pixel buttons ending
            // at x 400, the AEO caption and picker beneath them, then two title rows and a 34-high
            // address container.
            Add(controller.Bnd11UiModelController.ReceiverControls.ListRunner, new Rectangle(36, 14, 63, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.EoriNrTextBox, new Rectangle(180, 2, 186, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.LtButton, new Rectangle(366, 2, 17, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.UzButton, new Rectangle(383, 2, 17, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.AeoCaptionBox, new Rectangle(325, 21, 27, 12));
            Add(controller.Bnd11UiModelController.ReceiverControls.AeoCodePicker, new Rectangle(352, 19, 48, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.Title1TextBox, new Rectangle(78, 36, 321, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.Title2TextBox, new Rectangle(78, 53, 321, 17));
            Add(controller.Bnd11UiModelController.ReceiverControls.AddressesContainer, new Rectangle(78, 70, 321, 34));

            Add(controller.Bnd11UiModelController.SenderControls.ListRunner, new Rectangle(36, 117, 63, 17));
            Add(controller.Bnd11UiModelController.SenderControls.EoriNrTextBox, new Rectangle(180, 105, 186, 17));
            Add(controller.Bnd11UiModelController.SenderControls.LtButton, new Rectangle(366, 105, 17, 17));
            Add(controller.Bnd11UiModelController.SenderControls.UzButton, new Rectangle(383, 105, 17, 17));
            Add(controller.Bnd11UiModelController.SenderControls.AeoCaptionBox, new Rectangle(325, 124, 27, 12));
            Add(controller.Bnd11UiModelController.SenderControls.AeoCodePicker, new Rectangle(352, 122, 48, 17));
            Add(controller.Bnd11UiModelController.SenderControls.Title1TextBox, new Rectangle(78, 139, 321, 17));
            Add(controller.Bnd11UiModelController.SenderControls.Title2TextBox, new Rectangle(78, 156, 321, 17));
            Add(controller.Bnd11UiModelController.SenderControls.AddressesContainer, new Rectangle(78, 173, 321, 34));


            // Right column at x 484: two 285-wide rows stacked at y 81 and 102.
            Add(controller.BdkDocumentUiModelController.KomRegNrTextBox, new Rectangle(484, 81, 285, 21));
            Add(controller.Bnd11UiModelController.TrnDokNrTextBox, new Rectangle(484, 102, 285, 21));

            // Seal row runs left to right with the button, a caption from the Bnd14 controller and
            // L0DPS. L0DPA sits beneath as a 44-high box spanning x 405 to 770.
            Add(controller.Bnd23UiModelController.SealButton, new Rectangle(425, 136, 104, 21));
            Add(controller.Bnd14UiModelController.SkaiciusCaptionBox, new Rectangle(544, 140, 45, 21));
            Add(controller.Bnd23UiModelController.L0DPS, new Rectangle(590, 136, 180, 21));

            Add(controller.Bnd23UiModelController.L0DPA, new Rectangle(405, 160, 365, 44));


            // Each picker is null-checked before TabStop is cleared, so a block without an AEO
            // picker is passed over instead of throwing.
            if (controller.Bnd11UiModelController.SenderControls.AeoCodePicker != null)
                controller.Bnd11UiModelController.SenderControls.AeoCodePicker.TabStop = false;
            if (controller.Bnd11UiModelController.ReceiverControls.AeoCodePicker != null)
                controller.Bnd11UiModelController.ReceiverControls.AeoCodePicker.TabStop = false;

        }

    }
}
