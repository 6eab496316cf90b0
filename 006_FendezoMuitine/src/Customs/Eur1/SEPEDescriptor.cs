/*
 * Lays out three parts of one Eur1 document screen over background bitmaps, placing controls owned
 * by the shared Eur1DocumentUiModelController at fixed pixel rectangles. Each InitializeComponents
 * override calls the base version first, then adds controls, then in the first two parts hands a
 * tab order to the controller. The first and third parts place fixed, named fields, while the
 * second builds one row of three goods boxes per good taken from the controller's DataSource. The
 * descriptors decide only where controls sit and how focus moves; the controls themselves come
 * from the controller.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Resources;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Eur1
{
    /// <summary>
    /// Places the fixed header fields; rows inside each block are 21 pixels apart, equal to the
    /// 21-pixel box height, so the boxes stack without gaps.
    /// </summary>
    public class Eur01PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur01PartUiModelDecriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
           
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.eurdoc11;
            this.Add(controller.EurNrTextBox, new Rectangle(582, 29, 156 + 18, 21));
            // Width 157 + 156 + 35 = 348 pixels, shared by all ten boxes of the E01 and E03 blocks
            // starting at x = 33.
            this.Add(controller.E01Controls.Title1TextBox, new Rectangle(33, 15, 157 + 156 + 35, 21));
            this.Add(controller.E01Controls.Title2TextBox, new Rectangle(33, 36, 157 + 156 + 35, 21));
            this.Add(controller.E01Controls.Address1PlainTextBox, new Rectangle(33, 57, 157 + 156 + 35, 21));
            this.Add(controller.E01Controls.Address2PlainTextBox, new Rectangle(33, 78, 157 + 156 + 35, 21));
            this.Add(controller.E01STextBox, new Rectangle(33, 99, 157 + 156 + 35, 21));
            this.Add(controller.E03Controls.Title1TextBox, new Rectangle(33, 139, 157 + 156 + 35, 21));
            this.Add(controller.E03Controls.Title2TextBox, new Rectangle(33, 160, 157 + 156 + 35, 21));
            this.Add(controller.E03Controls.Address1PlainTextBox, new Rectangle(33, 181, 157 + 156 + 35, 21));
            this.Add(controller.E03Controls.Address2PlainTextBox, new Rectangle(33, 202, 157 + 156 + 35, 21));
            this.Add(controller.E03STextBox, new Rectangle(33, 223, 157 + 156 + 35, 21));

            this.Add(controller.E02STextBox, new Rectangle(600, 149, 130, 21));
            this.Add(controller.E04STextBox, new Rectangle(400, 230, 156 + 18, 21));
            this.Add(controller.E05STextBox, new Rectangle(591, 230, 156 + 18, 21));

            // Width 156 + 160 + 45 = 361, so the E06T column at x = 15 spans 15 to 376 and the
            // E07P column at x = 402 spans 402 to 763 without overlapping.
            this.Add(controller.E06T1TextBox, new Rectangle(15, 266, 156 + 160 + 45, 21));
            this.Add(controller.E06T2TextBox, new Rectangle(15, 287, 156 + 160 + 45, 21));
            this.Add(controller.E06T3TextBox, new Rectangle(15, 308, 156 + 160 + 45, 21));
            this.Add(controller.E06T4TextBox, new Rectangle(15, 329, 156 + 160 + 45, 21));
            this.Add(controller.E06T5TextBox, new Rectangle(15, 350, 156 + 160 + 45, 21));
            this.Add(controller.E06T6TextBox, new Rectangle(15, 371, 156 + 160 + 45, 21));

            this.Add(controller.E07P1TextBox, new Rectangle(402, 266, 156 + 160 + 45, 21));
            this.Add(controller.E07P2TextBox, new Rectangle(402, 287, 156 + 160 + 45, 21));
            this.Add(controller.E07P3TextBox, new Rectangle(402, 308, 156 + 160 + 45, 21));
            this.Add(controller.E07P4TextBox, new Rectangle(402, 329, 156 + 160 + 45, 21));
            this.Add(controller.E07P5TextBox, new Rectangle(402, 350, 156 + 160 + 45, 21));
            this.Add(controller.E07P6TextBox, new Rectangle(402, 371, 156 + 160 + 45, 21));



            this.Add(controller.E02S0TextBox, new Rectangle(464, 149, 55, 21));
            // Only the E06T and E07P columns and E02S0 are listed, so focus runs down the left
            // column, then down the right one, then to E02S0; the other boxes added above are not
            // in this list.
            controller.SetTabStops(new List<IUiControl> {
                controller.E06T1TextBox, controller.E06T2TextBox, controller.E06T3TextBox, controller.E06T4TextBox,
                controller.E06T5TextBox,
                controller.E06T6TextBox,
                controller.E07P1TextBox ,
                controller.E07P2TextBox ,
                controller.E07P3TextBox ,
                controller.E07P4TextBox ,
                controller.E07P5TextBox ,
                controller.E07P6TextBox ,
                controller.E02S0TextBox ,

                }
            );
            controller.E02S0TextBox.TabStop = false;
            
        }
    }
    /// <summary>
    /// Builds a grid of goods rows, one per good, each row holding that good's E08P, E09B and E10S
    /// boxes.
    /// </summary>
    public class Eur02PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Eur1DocumentUiModelController>
    {

        public Eur02PartUiModelDecriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.eurdoc12;

            Eur1Document doc = controller.DataSource;
            int dy = 0;
            // List.GetRange throws ArgumentException when Goods holds fewer than MAX_GOODS_IN_FORM
            // entries, so the document must already contain at least that many goods.
            foreach (Eur1Good vGood in doc.Goods.ToList().GetRange(0, doc.MAX_GOODS_IN_FORM))
            {
                // Row y is 55 + dy and dy grows by 21 per good, so the third good sits at y = 97.
                Add(controller.GetGoodsTextBox(vGood.E08.E08P, 155 + 360), new Rectangle(10, 55 + dy, 155 + 360, 21));
                Add(controller.GetGoodsTextBox(vGood.E09.E09B, 102), new Rectangle(550 + 3, 55 + dy, 102, 21));
                Add(controller.GetGoodsTextBox(vGood.E10.E10S, 155), new Rectangle(657, 55 + dy, 118, 21));
                dy += 21;

            }

            // Tab order is every control in ControlsList except the first two, in insertion order,
            // so focus crosses a row and then moves to the next; the list must hold at least two
            // controls.
            controller.SetTabStops(ControlsList.Cast<IUiControl>().ToList().GetRange(2, ControlsList.Count - 2));
        }

    }
    /// <summary>
    /// Places the E11 button and fields on the left and the E12 fields on the right at fixed
    /// positions, and sets no tab order.
    /// </summary>
    public class Eur03PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur03PartUiModelDecriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.eurdoc13;
            this.Add(controller.E11PozButton, new Rectangle(12, 0, 122, 20));
            this.Add(controller.E11FTextBox, new Rectangle(47, 48, 61, 21));
            this.Add(controller.E11NTextBox, new Rectangle(132, 48, 157, 21));
            this.Add(controller.E11MTextBox, new Rectangle(104, 73, 185, 21));
            this.Add(controller.E11DTextBox, new Rectangle(44, 117, 85, 21));
            this.Add(controller.E11PTextBox, new Rectangle(58, 141, 231, 21));
            
            this.Add(controller.E12VTextBox, new Rectangle(525, 74, 239,21));
            this.Add(controller.E12DTextBox, new Rectangle(525, 98, 85, 21));
            this.Add(controller.E12PTextBox, new Rectangle(539, 122,225, 21));
            this.Add(controller.E12P2TextBox, new Rectangle(539, 143, 225, 21));
        }


    }
}
