/*
 * Positions CMR text boxes over the CmrPart11b background image, using controls from the shared
 * CmrDocumentUiModelController at rectangles relative to the part's origin. All boxes are 21
 * pixels high, and consecutive rows step by 21.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr11bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr11bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart11b;

            this.Add(controller.C01PAP1TextBox, new Rectangle(18, 17, 352, 21));
            this.Add(controller.C01PAP2TextBox, new Rectangle(18, 38, 352, 21));
            // The C16 block is indented to x 33 and narrowed to 347 pixels, with five rows from y
            // 90 to y 174.
            this.Add(controller.C16Controls.Title1TextBox, new Rectangle(33, 90, 347, 21));
            this.Add(controller.C16Controls.Title2TextBox, new Rectangle(33, 111, 347, 21));
            this.Add(controller.C16Controls.Address1PlainTextBox, new Rectangle(33, 132, 347, 21));
            this.Add(controller.C16Controls.Address2PlainTextBox, new Rectangle(33, 153, 347, 21));
            this.Add(controller.C16STextBox, new Rectangle(33, 174, 347, 21));
            // The three CX2S rows and the C14 pair go back to the 352-pixel width at x 17.
            this.Add(controller.CX2S1TextBox, new Rectangle(17, 253, 352, 21));
            this.Add(controller.CX2S2TextBox, new Rectangle(17, 274, 352, 21));
            this.Add(controller.CX2S3TextBox, new Rectangle(17, 295, 352, 21));
            this.Add(controller.C14TextBox, new Rectangle(17, 330, 352, 21));
            this.Add(controller.C14PAPTextBox, new Rectangle(17, 351, 352, 21));
        }
    }
}
