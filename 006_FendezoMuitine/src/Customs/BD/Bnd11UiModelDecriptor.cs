/*
 * Lays out the input controls for this customs document part over a background image, choosing the
 * image and which controls appear from the header's D001 code and the document kind.
 * InitializeComponents runs the base setup, then takes each control from the controller and places
 * it at a hard-coded pixel rectangle. It works section by section: sender, receiver, declarant,
 * then the numbered field rows. Many controls are removed from tab navigation after placement by
 * setting TabStop to false.
 */
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// BNDT11 ir BNDT13 modelio aprašas
    /// </summary>
    public class Bnd11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Bnd11UiModelController>
    {
        /// <summary>
        /// Konstruktorius
        /// </summary>
        /// <param name="controller"></param>
        public Bnd11UiModelDecriptor(Bnd11UiModelController controller) : base(controller) { }
        /// <summary>
        /// Ikrauna komponentus
        /// </summary>
        protected override void InitializeComponents()
        {
            // Runs the base setup before any control of this layout is added.
            base.InitializeComponents();

            // D001 is cast to string for the IM/ST test, but trimmed through Value for the TR
            // test, so "TR " still picks the TR image. Any other value, including an unrecognised
            // one, falls through to the EK image.
            if (((string)controller.DataSource.Header.D001).InList("IM", "ST"))
                BackgroundImage = BitmapResources.bnd1113_im;
            else if (controller.DataSource.Header.D001.Value.Trim().Equals("TR"))
                BackgroundImage = BitmapResources.bnd1113_tr;
            else
                BackgroundImage = BitmapResources.bnd1113_ek;
            #region Paspirtukas
            // Sender rows occupy roughly y 19–121; the receiver section below repeats the same
            // controls about 103 px lower, e.g. Title1 at y 53 here and y 156 there.
            Add(controller.SenderControls.ListRunner, new Rectangle(37, 33, 65, 17));
            #endregion
            #region Eksportuotojas
            // The chained calls place controls edge to edge: the EORI box spans x 180–366, the LT
            // button 366–383 and the UZ button 383–400.
            Add(controller.SenderControls.EoriNrTextBox, new Rectangle(180, 19, 186, 17))
                .Add(controller.SenderControls.LtButton, new Rectangle(366, 19, 17, 17))
                .Add(controller.SenderControls.UzButton, new Rectangle(383, 19, 17, 17));
            Add(controller.SenderControls.VatCaptionBox, new Rectangle(140, 37, 34, 17))
                    .Add(controller.SenderControls.VatCodeTextBox, new Rectangle(180, 36, 186, 17));

            // The null check lets this step pass when the controller has no VAT text box.
            if (controller.SenderControls.VatCodeTextBox != null)
                controller.SenderControls.VatCodeTextBox.TabStop = false;

            Add(controller.SenderControls.AeoCaptionBox, new Rectangle(325, 38, 24, 12))
                .Add(controller.SenderControls.AeoCodePicker, new Rectangle(350, 36, 49, 19));

            // The sender AEO picker leaves the tab order only for RequestForPreliminaryDecision,
            // not for the Bwd variant handled below.
            if (controller.DataSource.Bd.DocumentKind == MuitineDocumentType.RequestForPreliminaryDecision && controller.SenderControls.AeoCodePicker != null) controller.SenderControls.AeoCodePicker.TabStop = false;

            Add(controller.SenderControls.Title1TextBox, new Rectangle(78, 53, 321, 17));
            Add(controller.SenderControls.Title2TextBox, new Rectangle(78, 70, 321, 17));
            Add(controller.SenderControls.AddressesContainerWithContactPerson, new Rectangle(78, 87, 321, 34));
            #endregion
            #region Gavėjas
            // Both preliminary-decision kinds show the set-type button and the receiver AEO
            // fields. Every other kind shows the register check box in the top strip instead.
            if (controller.DataSource.Bd.DocumentKind == MuitineDocumentType.RequestForPreliminaryDecision || controller.DataSource.Bd.DocumentKind == MuitineDocumentType.BwdRrequestForPreliminaryDecision)
            {
                Add(controller.BdRinkinioTipasButton, new Rectangle(1, 1, 96, 18));
                Add(controller.ReceiverControls.AeoCaptionBox, new Rectangle(327, 141, 20, 12));
                Add(controller.ReceiverControls.AeoCodePicker, new Rectangle(354, 139, 48, 19));
                if (controller.ReceiverControls.AeoCodePicker != null) controller.ReceiverControls.AeoCodePicker.TabStop = false;
            }
            else
            {
                Add(controller.RegisterCheckBox, new Rectangle(260, 0, 140, 17));
                if (controller.RegisterCheckBox != null) controller.RegisterCheckBox.TabStop = false;
            }
            // The description box is added for every document kind. It starts at x 104, just right
            // of the set-type button, which ends at x 97.
            Add(controller.BdDescriptionTextBox, new Rectangle(104, 1, 293, 17));

            Add(controller.ReceiverControls.ListRunner, new Rectangle(37, 133, 65, 17));
            Add(controller.ReceiverControls.EoriNrTextBox, new Rectangle(210, 122, 156, 17));
            // This comparison is exact and untrimmed, unlike the TR test above. The receiver LT/UZ
            // buttons are left out only when D001 is exactly "ST".
            if (controller.DataSource.Bd.Header.D001.Value != "ST")
                Add(controller.ReceiverControls.LtButton, new Rectangle(366, 122, 17, 17))
                    .Add(controller.ReceiverControls.UzButton, new Rectangle(383, 122, 17, 17));
            Add(controller.ReceiverControls.VatCaptionBox, new Rectangle(173, 141, 34, 13))
                    .Add(controller.ReceiverControls.VatCodeTextBox, new Rectangle(210, 139, 115, 16));

            if (controller.ReceiverControls.VatCodeTextBox != null)
                controller.ReceiverControls.VatCodeTextBox.TabStop = false;

            Add(controller.ReceiverControls.Title1TextBox, new Rectangle(78, 156, 321, 17));
            Add(controller.ReceiverControls.Title2TextBox, new Rectangle(78, 173, 321, 17));
            Add(controller.ReceiverControls.AddressesContainerWithContactPerson, new Rectangle(78, 190, 321, 34));
            #endregion
            #region L otsitepimas
            // L8Button and L2Button share the rectangle at (2, 224). IM gets L8, EK or TR gets L2,
            // and ST gets neither, so at most one of them is placed.
            if (((string)controller.DataSource.Header.D001).InList("IM"))
                Add(controller.L8Button, new Rectangle(2, 224, 30, 15));

            if (((string)controller.DataSource.Header.D001).InList("EK", "TR"))
                Add(controller.L2Button, new Rectangle(2, 224, 30, 15));
            #endregion
            #region Deklarantas
            // The declarant rows start at y 225, directly below the receiver block, which ends at
            // y 224.
            Add(controller.DeclarantControls.DeclarantTypeTextBox, new Rectangle(84, 225, 13, 17));
            Add(controller.DeclarantControls.EoriNrTextBox, new Rectangle(139, 225, 156, 16));
            Add(controller.DeclarantControls.DeclarantCertificateTextBox, new Rectangle(316, 225, 76, 17));
            Add(controller.DeclarantControls.DeclarantPickerButton, new Rectangle(389, 227, 11, 16));
            Add(controller.DeclarantControls.Title1TextBox, new Rectangle(78, 258, 321, 17));
            Add(controller.DeclarantControls.AddressesContainerWithContactPerson, new Rectangle(78, 275, 321, 17));

            // The "is declarant" check box appears unless D001 is TR or ST.
            if (controller.DataSource.Bd.Header.D001.Value != "TR" && controller.DataSource.Bd.Header.D001.Value != "ST")
            {
                Add(controller.DeclarantControls.IsDeclarantCheckBox, new Rectangle(36, 240, 100, 16));
                controller.DeclarantControls.IsDeclarantCheckBox.TabStop = false;
            }

            Add(controller.DeclarantControls.AeoCaptionBox, new Rectangle(323, 243, 27, 12));
            Add(controller.DeclarantControls.AeoCodePicker, new Rectangle(350, 241, 49, 21));
            #endregion
            #region D14 siuntėjas, D16 pristatymo vieta
            // In the D18 row the text box spans x 35–319, the picker 321–359 and the D19 box
            // 371–391.
            Add(controller.D18SarButton, new Rectangle(255, 294, 63, 16));
            Add(controller.D18TTextBox, new Rectangle(35, 305, 284, 21));
            Add(controller.D18SPicker, new Rectangle(321, 304, 38, 21));
            Add(controller.D19TextBox, new Rectangle(371, 304, 20, 21));
            Add(controller.DL18L21Button, new Rectangle(17, 312, 16, 38));
            #endregion
            #region D20 pakrovimo vieta
            Add(controller.D21SarButton, new Rectangle(295, 327, 63, 16));
            Add(controller.D21TTextBox, new Rectangle(35, 338, 324, 21));
            Add(controller.D21SPicker, new Rectangle(361, 338, 38, 21));
            #endregion
            #region D22
            Add(controller.D25SPicker, new Rectangle(35, 372, 30, 21));
            Add(controller.D26SPicker, new Rectangle(127, 372, 32, 21));
            Add(controller.D27VPicker, new Rectangle(220, 373, 126, 21));
            #endregion
            #region D27
            Add(controller.D29SarButton, new Rectangle(150, 392, 63, 16));
            Add(controller.D29KPicker, new Rectangle(60, 407, 103, 21));

            // D004 is cast to bool. For EK with D004 true, D30Picker narrows to 100 px so that
            // D30SPicker fits at x 319. Otherwise D30Picker widens to 150 px and D30SPicker is not
            // placed at all.
            if (((string)controller.DataSource.Header.D001).InList("EK") && (bool)controller.DataSource.Header.D004)
            {
                Add(controller.D30Picker, new Rectangle(219, 407, 100, 21));
                Add(controller.D30SPicker, new Rectangle(319, 407, 89, 21));
            }
            else
            {
                Add(controller.D30Picker, new Rectangle(219, 407, 150, 21));
            }
            // TabStop is cleared whether or not D30SPicker was placed above.
            if (controller.D30SPicker != null) controller.D30SPicker.TabStop = false;

            // The agreed-location check box is placed only when D001 is EK or IM.
            if (((string)controller.DataSource.Header.D001).InList("EK", "IM"))
                Add(controller.AgreedLocationCheckBox, new Rectangle(335, 395, 170, 12));
            #endregion
            if (controller.DeclarantControls.AeoCodePicker != null) controller.DeclarantControls.AeoCodePicker.TabStop = false;

            // These tab settings apply whether or not the buttons were added to the layout above.
            controller.L2Button.TabStop = false;
            controller.L8Button.TabStop = false;

            // Raising the check box in the z-order makes it draw above the neighbouring D29/D30
            // controls near its rectangle.
            controller.AgreedLocationCheckBox.BringToFront();
            controller.AgreedLocationCheckBox.TabStop = false;
            controller.DL18L21Button.TabStop = false;
        }
    }
}
