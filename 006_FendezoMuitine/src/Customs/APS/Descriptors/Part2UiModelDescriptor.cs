/*
 * Lays out the seller panel as a bordered group. A caption sits on the left, and each input has a
 * smaller tooltip label placed just below it. Inputs sit in two columns, starting at x 102 and x
 * 340, or as one full-width row from x 102 with width 628. EORI, name and address come from
 * controller.SellerControls. Phone, email, submitted document, manager and financier come from the
 * controller directly. Everything is added after the base components, so it shares the group with
 * the base caption box.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Text;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    public class Part2UiModelDescriptor : BorderUiModelDescriptor
    {
        public Part2UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("Pardavejas"), 8), new System.Drawing.Rectangle(2, 3, 100, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("TransportoPriemonesSavininkas"), 8), new System.Drawing.Rectangle(2, 22, 100, 63));
            Add(controller.SellerControls.EoriNrTextBox, new System.Drawing.Rectangle(102, 3, 200, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("AsmKodasGimimo"), 7), new System.Drawing.Rectangle(102, 21, 250, 43));
            Add(controller.SellerControls.Title1EditTextBox, new System.Drawing.Rectangle(340, 3, 390, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("VardasPavarde"), 7), new System.Drawing.Rectangle(365, 23, 250, 21));
            // Both small buttons sit in the gap between the code box, which ends at x 302, and the
            // name box, which starts at x 340. They span 306 to 321 and 321 to 336.
            Add(controller.SellerControls.LtButton, new System.Drawing.Rectangle(306, 2, 15, 20));
            Add(controller.SellerControls.UzButton, new System.Drawing.Rectangle(321, 2, 15, 20));
            Add(controller.PhoneSellerTextBox, new System.Drawing.Rectangle(102, 47, 200, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("telefonoNumeris"), 7), new System.Drawing.Rectangle(150, 65, 100, 20));
            Add(controller.EMailAddressSellerTextBox, new System.Drawing.Rectangle(340, 47, 390, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("ElektroninioPasto"), 7), new System.Drawing.Rectangle(400, 65, 100, 20));
            // Address and submitted document are full-width rows, running from x 102 to 730, which
            // is the right edge of the x 340 column.
            Add(controller.SellerControls.Address1PlainTextBox, new System.Drawing.Rectangle(102, 85, 628, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("PardavejoAdresas"), 7), new System.Drawing.Rectangle(352, 105, 100, 20));
            Add(controller.SubmittedDocumentTextBox, new System.Drawing.Rectangle(102, 121, 628, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("SubmittedDocument"), 7), new System.Drawing.Rectangle(352, 142, 100, 20));
            // Manager and financier form the last row, at y 162, with their labels at y 183 to
            // 203.
            Add(controller.ManagerTextBox, new System.Drawing.Rectangle(102, 162, 200, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("vadovas_"), 7), new System.Drawing.Rectangle(150, 183, 100, 20));
            Add(controller.FinancierTextBox, new System.Drawing.Rectangle(340, 162, 390, 21));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("Finasininkas"), 7), new System.Drawing.Rectangle(400, 183, 100, 20));
            // A 2x2 caption with blank text is placed at x 732 to 734 and y 180 to 182. That is
            // just right of the 730 edge that the widest inputs reach.
            Add(controller.GetDocumentCaption("  ",2), new System.Drawing.Rectangle(732, 180, 2, 2));
        }
    }
}
