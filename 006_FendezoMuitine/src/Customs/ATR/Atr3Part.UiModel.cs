/*
 * Builds the third page of the editor by setting a background image and placing the controller's
 * A12 and A13 text boxes at fixed pixel rectangles. The A12 boxes fill a left-hand block and the
 * A13 boxes sit on the right.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.ATR
{
    public class Atr3PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AtrDocumentUiModelController>
    {
        public Atr3PartUiModelDecriptor(AtrDocumentUiModelController controller) : base(controller)
        {
           
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            this.BackgroundImage = BitmapResources.atrdoc13;

            // Most A12 boxes end at the same right edge, x 292 (47 + 117 is the exception; 208 +
            // 84, 90 + 202 and 12 + 280 all give 292).
            this.Add(controller.A12FTextBox, new System.Drawing.Rectangle(47, 48, 117, 21));
            this.Add(controller.A12NTextBox, new System.Drawing.Rectangle(208, 48, 84, 21));
            this.Add(controller.A12MTextBox, new System.Drawing.Rectangle(90, 73, 202, 21));
            this.Add(controller.A12STextBox, new System.Drawing.Rectangle(90, 98, 202, 21));
            this.Add(controller.A12V1TextBox, new System.Drawing.Rectangle(12, 123, 280, 21));
            this.Add(controller.A12V2TextBox, new System.Drawing.Rectangle(12, 145, 280, 21));
            // A12D is narrower and centred under the rows above it, spanning x 112 to 202.
            this.Add(controller.A12DTextBox, new System.Drawing.Rectangle(112, 167, 90, 21));

            // A12P is set apart from the rows above it, 18 pixels below where A12D ends (188).
            this.Add(controller.A12PTextBox, new System.Drawing.Rectangle(12, 206, 280, 21));


            // The A13 block sits on the right half of the page, ending near x 757 to 764.
            this.Add(controller.A13VTextBox, new System.Drawing.Rectangle(477, 77, 280, 21));
            this.Add(controller.A13DTextBox, new System.Drawing.Rectangle(577, 98, 100, 21));
            // A13P1 and A13P2 are consecutive 21-pixel rows with the same x and width.
            this.Add(controller.A13P1TextBox, new System.Drawing.Rectangle(539, 122, 225, 21));
            this.Add(controller.A13P2TextBox, new System.Drawing.Rectangle(539, 143, 225, 21));




        }

    }
}
