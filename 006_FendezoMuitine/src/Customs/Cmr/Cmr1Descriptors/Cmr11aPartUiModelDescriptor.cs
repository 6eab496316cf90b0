/*
 * Positions CMR text boxes over the CmrPart11a background image at fixed rectangles relative to
 * the part's origin. The controls come from the shared CmrDocumentUiModelController. Every box is
 * 21 pixels high, and rows within a block step by 21, so the boxes touch without overlapping.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr11aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr11aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart11a;
            // The C01 block fills five 352-pixel rows from y 14 to y 98: two title lines, two
            // address lines and the C01S box.
            this.Add(controller.C01Controls.Title1TextBox, new Rectangle(34, 14, 352, 21));
            this.Add(controller.C01Controls.Title2TextBox, new Rectangle(34, 35, 352, 21));
            this.Add(controller.C01Controls.Address1PlainTextBox, new Rectangle(34, 56, 352, 21));
            this.Add(controller.C01Controls.Address2PlainTextBox, new Rectangle(34, 77, 352, 21));
            this.Add(controller.C01STextBox, new Rectangle(34, 98, 352, 21));

            // The C02 block repeats the same five-row shape 119 pixels lower, from y 133 to y 217.
            this.Add(controller.C02Controls.Title1TextBox, new Rectangle(34, 133, 352, 21));
            this.Add(controller.C02Controls.Title2TextBox, new Rectangle(34, 154, 352, 21));
            this.Add(controller.C02Controls.Address1PlainTextBox, new Rectangle(34, 175, 352, 21));
            this.Add(controller.C02Controls.Address2PlainTextBox, new Rectangle(34, 196, 352, 21));
            this.Add(controller.C02STextBox, new Rectangle(34, 217, 352, 21));

            // The C03 block moves 16 pixels left, to x 18, and has only an address line and the
            // C03PAP box.
            this.Add(controller.C03Controls.Address1PlainTextBox, new Rectangle(18, 252, 352, 21));
            this.Add(controller.C03PAPTextBox, new Rectangle(18, 273, 352, 21));

            // From here the boxes split into two 170-pixel columns at x 12 and x 206. At y 307,
            // the left column starts three C25R rows and the right column starts two C04 rows.
            this.Add(controller.C25R1TextBox, new Rectangle(12, 307, 170, 21));
            this.Add(controller.C25R2TextBox, new Rectangle(12, 328, 170, 21));
            this.Add(controller.C25R3TextBox, new Rectangle(12, 349, 170, 21));
            this.Add(controller.C04VTextBox, new Rectangle(206, 307, 170, 21));
            this.Add(controller.C04PAPTextBox, new Rectangle(206, 328, 170, 21));
            this.Add(controller.C03PAP1TextBox, new Rectangle(12, 384, 170, 21));
            this.Add(controller.C03PAP2TextBox, new Rectangle(12, 405, 170, 21));
            this.Add(controller.CX1V1TextBox, new Rectangle(206, 384, 170, 21));
            this.Add(controller.CX1V2TextBox, new Rectangle(206, 405, 170, 21));
        }
    }
}
