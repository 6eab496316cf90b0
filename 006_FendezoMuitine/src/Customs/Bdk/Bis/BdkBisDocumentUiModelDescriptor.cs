/*
 * Lays out one goods item (BIS) page as a container holding four sub-descriptors. Each
 * sub-descriptor draws a background bitmap and places controls of one shared
 * BdBisGoodUiModelController at fixed pixel rectangles over it. The outer descriptor hands its
 * controller to each child and positions the children with Point offsets, so every control on the
 * page reads and writes the same controller. The offsets match the child extents: Bis11's lowest
 * row ends at y 117 + 14 = 131, where Bis13 starts, and its widest field ends at x 45 + 430 = 475,
 * where Bis12 and Bis14 begin.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

using Fendezo.Muitine.Customs.Bd.Bis;
using Fendezo.Muitine.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk.Bis
{
    public class BdkBisDocumentUiModelDescriptor : AbstractBisGoodUiModelDescriptor
    {
        public BdkBisDocumentUiModelDescriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        /// <summary>
        /// Builds the descriptor without passing a controller to the base class.
        /// </summary>
        public BdkBisDocumentUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Left column holds Bis11 at the origin with Bis13 under it; right column holds Bis12
            // at x 475 and Bis14 at y 36, just below Bis12's lowest control, which ends at y 14 +
            // 17 = 31.
            Add(new Bis11UiModelDecriptor(controller),new Point(0,0));
            Add(new Bis13UiModelDecriptor(controller), new Point(0, 131));
            Add(new Bis12UiModelDecriptor(controller), new Point(475, 0));
            Add(new Bis14UiModelDecriptor(controller), new Point(475, 36));
        }



        /// <summary>
        /// Supplies the outer control that the four sub-descriptors are added to, taken from the
        /// shared UI factory.
        /// </summary>
        protected override IUiContainer CreateContainerControl()
        {
            return Factory.UserInterface.Containers.CustomBorderPanel;            
        }

    }

    public class Bis11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis11UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk11;

            // Rectangles here are x, y, width, height in pixels, relative to this part and drawn
            // over the bdkprk11 image.
            Add(controller.D311vs, new Rectangle(64, 15, 62, 17));
            Add(controller.D311r, new Rectangle(128, 15, 30, 17));
            Add(controller.D311vs2, new Rectangle(174, 15, 59, 17));
            Add(controller.D311ra, new Rectangle(277, 15, 146, 21));
            Add(controller.D321, new Rectangle(426, 14, 29, 17));
            Add(controller.D311vt, new Rectangle(45, 36, 375, 17));
            Add(controller.D311kn, new Rectangle(45, 53, 430, 17));
            Add(controller.D311sar, new Rectangle(422, 38, 49, 17));
            // The three D312 rows are 14 pixels high and stacked without gaps at y 89, 103 and
            // 117.
            Add(controller.D312p1Eil3, new Rectangle(45, 89, 415, 14));
            Add(controller.D312p2Eil3, new Rectangle(45, 103, 415, 14));
            Add(controller.D312p3Eil3, new Rectangle(45, 117, 415, 14));
        }
    }

    public class Bis12UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis12UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk12;

            // The two link controls are 6 pixels wide and sit on the top edge, above the D33 field
            // row that starts at y 14.
            Add(controller.LitarLink, new Rectangle(89, 1, 6, 17));
            Add(controller.TaricLink, new Rectangle(123, 1, 6, 17));
            Add(controller.D33, new Rectangle(19, 14, 82, 17));
            Add(controller.D332, new Rectangle(110, 14, 25, 17));

            // The caption's x depends on the header's D001 value: "TR" puts it at 244, any other
            // value at 154. With width 104 its right edge lands at 348 or 258. The value is read
            // once, when this method runs, so a later change of D001 does not move the caption.
            Add(controller.D33sCaption, new Rectangle(controller.BD.Header.D001.Value=="TR" ? 244 : 154, 17, 104, 14));
            Add(controller.D33s, new Rectangle(259, 13, 13, 18));
        }
    }

    public class Bis13UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis13UiModelDecriptor(BdBisGoodUiModelController controller):base (controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk13;

            // D441 to D445 share x 35 and width 370, with rows starting 17, 17, 16 and 16 pixels
            // apart.
            Add(controller.D441, new Rectangle(35, 11, 370, 18));
            Add(controller.D442, new Rectangle(35, 28, 370, 18));
            Add(controller.D443, new Rectangle(35, 45, 370, 18));
            Add(controller.D444, new Rectangle(35, 61, 370, 18));
            Add(controller.D445, new Rectangle(35, 77, 370, 18));
            // The documents list button stands to the right of the first D44 row, at the same y
            // 11.
            Add(controller.DocumentsListButton, new Rectangle(419, 11, 49, 18));
        }
    }

    public class Bis14UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis14UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk14;

            // Five controls are stacked in one column at x 19, each 21 high and starting 38 pixels
            // apart (16, 54, 92, 130, 168).
            Add(controller.UndgPicker, new Rectangle(19, 16, 55, 21));
            Add(controller.PlaceOfLoading, new Rectangle(19, 54, 275, 21));
            Add(controller.PlaceOfUnLoading, new Rectangle(19, 92, 275, 21));
            Add(controller.D35, new Rectangle(19, 130, 121, 21));
            Add(controller.TranspMbPicker, new Rectangle(19, 168, 40, 21));
        }
    }

    
}
