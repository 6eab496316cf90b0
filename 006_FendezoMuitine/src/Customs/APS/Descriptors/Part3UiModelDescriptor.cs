/*
 * Lays out the buyer panel as a bordered group, following the seller panel's grid. A caption sits
 * on the left, with a left column at x 102 and a right column at x 340. Each input has a tooltip
 * label just below it. EORI, name and address come from controller.BuyerControls. Phone, email and
 * a second submitted document box come from the controller directly. There is no manager or
 * financier row, so the last input is the submitted document box at y 122.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Text;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    public class Part3UiModelDescriptor : BorderUiModelDescriptor
    {
        public Part3UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("Pirkejas"), 8), new System.Drawing.Rectangle(2, 3, 100, 21));
            Add(controller.BuyerControls.EoriNrTextBox, new System.Drawing.Rectangle(102, 3, 200, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("AsmKodasGimimo"), 7), new System.Drawing.Rectangle(102, 21, 250, 43));
            Add(controller.BuyerControls.Title1EditTextBox, new System.Drawing.Rectangle(340, 3, 390, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("VardasPavarde"), 7), new System.Drawing.Rectangle(365, 23, 350, 21));

            // As in the seller panel, the two 15-wide buttons fill the gap between the code box,
            // which ends at x 302, and the name box, which starts at x 340.
            Add(controller.BuyerControls.LtButton, new System.Drawing.Rectangle(306, 2, 15, 20));
            Add(controller.BuyerControls.UzButton, new System.Drawing.Rectangle(321, 2, 15, 20));
            Add(controller.PhoneBuyerTextBox, new System.Drawing.Rectangle(102, 46, 200, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("telefonoNumeris"), 7), new System.Drawing.Rectangle(150, 67, 100, 20));
            Add(controller.EMailAddressBuyerTextBox, new System.Drawing.Rectangle(340, 46, 390, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("ElektroninioPasto"), 7), new System.Drawing.Rectangle(400, 67, 100, 20));
            // The address and submitted document rows run full width, from x 102 to 730.
            Add(controller.BuyerControls.Address1PlainTextBox, new System.Drawing.Rectangle(102, 80, 628, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("pirkejoAdresas"), 7), new System.Drawing.Rectangle(352, 100, 100, 20));
            Add(controller.SubmittedDocument2TextBox, new System.Drawing.Rectangle(102, 122, 628, 20));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("SubmittedDocument"), 7), new System.Drawing.Rectangle(352, 142, 100, 20));

            // A blank 2x2 caption is placed at x 732, just beyond the 730 right edge of the widest
            // inputs, at y 100.
            Add(controller.GetDocumentCaption("  ",2), new System.Drawing.Rectangle(732, 100, 2, 2));
        }
    }
}
