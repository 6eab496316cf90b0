/*
 * Builds the first page of the document editor by setting a background image and placing text
 * boxes at fixed pixel rectangles over it. The descriptor creates no controls of its own. Every
 * box is read from the AtrDocumentUiModelController given to the constructor, and this class only
 * decides where each one sits. After placing them, it passes the controller an explicit tab order
 * that covers only the A07 and A08 boxes.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.BD;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.ATR
{
    public class Atr1PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AtrDocumentUiModelController>
    {
        public Atr1PartUiModelDecriptor(AtrDocumentUiModelController controller) : base(controller)
        {
           
        }

        protected override void InitializeComponents()
        {
            // The base setup runs first, so every control added below comes after whatever the
            // base descriptor adds.
            base.InitializeComponents();

            // The rectangles below are pixel positions on this image, so moving a box means
            // measuring against the image rather than against other controls.
            this.BackgroundImage = BitmapResources.atrdoc11;

            // Rectangle arguments are x, y, width, height, which puts this box at x 595 to 769
            // near the top right.
            this.Add(controller.AtrNrTextBox, new System.Drawing.Rectangle(595, 18, 174, 21));

            // The A01 group stacks five rows 21 pixels apart at x 33 (y = 15, 36, 57, 78, 99),
            // each 21 high, so the rows touch with no gap.
            this.Add(controller.A01Controls.Title1TextBox, new System.Drawing.Rectangle(33, 15, 348, 21));
            this.Add(controller.A01Controls.Title2TextBox, new System.Drawing.Rectangle(33, 36, 348, 21));
            this.Add(controller.A01Controls.Address1PlainTextBox, new System.Drawing.Rectangle(33, 57, 348, 21));
            this.Add(controller.A01Controls.Address2PlainTextBox, new System.Drawing.Rectangle(33, 78, 348, 21));
            this.Add(controller.A01STextBox, new System.Drawing.Rectangle(33, 99, 348, 21));

            // These A02 boxes sit in the right column beside the lower A01 rows, and A02dN and
            // A02dD share y 99 side by side.
            this.Add(controller.A02d1TextBox, new System.Drawing.Rectangle(406, 78, 355, 21));
            this.Add(controller.A02dNTextBox, new System.Drawing.Rectangle(442, 99, 150, 21));
            this.Add(controller.A02dDTextBox, new System.Drawing.Rectangle(623, 99, 80, 21));

            // The A03 group repeats the A01 layout exactly 124 pixels lower (139 - 15), with the
            // same x and widths.
            this.Add(controller.A03Controls.Title1TextBox, new System.Drawing.Rectangle(33, 139, 348, 21));
            this.Add(controller.A03Controls.Title2TextBox, new System.Drawing.Rectangle(33, 160, 348, 21));
            this.Add(controller.A03Controls.Address1PlainTextBox, new System.Drawing.Rectangle(33, 181, 348, 21));
            this.Add(controller.A03Controls.Address2PlainTextBox, new System.Drawing.Rectangle(33, 202, 348, 21));
            this.Add(controller.A03STextBox, new System.Drawing.Rectangle(33, 223, 348, 21));

            // The A05 and A06 boxes are 17 pixels high rather than 21 and share the row at y 230.
            this.Add(controller.A05STextBox, new System.Drawing.Rectangle(400, 230, 174, 17));

            this.Add(controller.A06STextBox, new System.Drawing.Rectangle(591, 230, 174, 17));

            // The six A07 rows run from y 266 to 371 in steps of 21 in the left column.
            this.Add(controller.A07T1TextBox, new System.Drawing.Rectangle(15, 266, 361, 21));
            this.Add(controller.A07T2TextBox, new System.Drawing.Rectangle(15, 287, 361, 21));
            this.Add(controller.A07T3TextBox, new System.Drawing.Rectangle(15, 308, 361, 21));
            this.Add(controller.A07T4TextBox, new System.Drawing.Rectangle(15, 329, 361, 21));
            this.Add(controller.A07T5TextBox, new System.Drawing.Rectangle(15, 350, 361, 21));
            this.Add(controller.A07T6TextBox, new System.Drawing.Rectangle(15, 371, 361, 21));

            // The A08 rows use the same six y values as A07 at x 402, so each A08 box sits level
            // with the A07 box of the same number.
            this.Add(controller.A08P1TextBox, new System.Drawing.Rectangle(402, 266, 361, 21));
            this.Add(controller.A08P2TextBox, new System.Drawing.Rectangle(402, 287, 361, 21));
            this.Add(controller.A08P3TextBox, new System.Drawing.Rectangle(402, 308, 361, 21));
            this.Add(controller.A08P4TextBox, new System.Drawing.Rectangle(402, 329, 361, 21));
            this.Add(controller.A08P5TextBox, new System.Drawing.Rectangle(402, 350, 361, 21));
            this.Add(controller.A08P6TextBox, new System.Drawing.Rectangle(402, 371, 361, 21));

            // Only these twelve boxes are handed to SetTabStops, in the order down the A07 column
            // and then down the A08 column.
            this.controller.SetTabStops(new List<IUiControl>() { controller.A07T1TextBox, controller.A07T2TextBox, controller.A07T3TextBox, controller.A07T4TextBox, controller.A07T5TextBox, controller.A07T6TextBox, controller.A08P1TextBox, controller.A08P2TextBox, controller.A08P3TextBox, controller.A08P4TextBox, controller.A08P5TextBox, controller.A08P6TextBox });

        }

    }
}
