/*
 * Positions CMR controls over the CmrPart13a background image. There is a left block of CX4 text
 * boxes, a right block of CX5X and CX6S boxes, and a bottom row with the C21D date box and the
 * C21S text box. All rectangles are relative to the part's origin and 21 pixels high.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr13aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr13aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart13a;
            this.Add(controller.CX4D1TextBox, new Rectangle(1, 12, 161, 21));
            this.Add(controller.CX4D2TextBox, new Rectangle(1, 33, 161, 21));
            this.Add(controller.CX4D3TextBox, new Rectangle(1, 54, 161, 21));
            // Seven narrow CX4_ boxes sit side by side at y 50, each starting one pixel after the
            // previous one ends; for example, 163 + 31 = 194, so the next starts at 195.
            this.Add(controller.CX4_1TextBox, new Rectangle(163, 50, 31, 21));
            this.Add(controller.CX4_2TextBox, new Rectangle(195, 50, 32, 21));
            this.Add(controller.CX4_3TextBox, new Rectangle(228, 50, 30, 21));
            this.Add(controller.CX4_4TextBox, new Rectangle(259, 50, 31, 21));
            this.Add(controller.CX4_5TextBox, new Rectangle(291, 50, 33, 21));
            this.Add(controller.CX4_6TextBox, new Rectangle(325, 50, 31, 21));
            this.Add(controller.CX4_7TextBox, new Rectangle(357, 50, 30, 21));
            // The boxes at x 405 form the right-hand column. The CX6S rows start at y 55, which
            // leaves a gap below CX5X1, whose box ends at 43.
            this.Add(controller.CX5XTextBox, new Rectangle(405, 1, 352, 21));
            this.Add(controller.CX5X1TextBox, new Rectangle(405, 22, 352, 21));
            this.Add(controller.CX4PAPTextBox, new Rectangle(18, 76, 352, 21));
            this.Add(controller.CX4PAP1TextBox, new Rectangle(18, 97, 352, 21));
            this.Add(controller.CX6S1TextBox, new Rectangle(405, 55, 352, 21));
            this.Add(controller.CX6S2TextBox, new Rectangle(405, 76, 352, 21));
            this.Add(controller.CX6S3TextBox, new Rectangle(405, 97, 352, 21));
            this.Add(controller.C21DDateBox, new Rectangle(288, 137, 81, 21));
            this.Add(controller.C21STextBox, new Rectangle(540, 137, 138, 21));
        }
    }
}
