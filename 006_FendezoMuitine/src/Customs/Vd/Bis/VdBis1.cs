/*
 * Builds the five stacked sections of the VD BIS form. Each section calls the base initialization,
 * sets its own background bitmap, then places controls at fixed pixel rectangles over that bitmap.
 * Every section takes its controls from the one shared VdBisUiModelController. Those are the same
 * text boxes the document controller rebinds whenever the selected good changes. Only the first
 * section changes its layout based on data, through the header's lExchange flag.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fendezo.Muitine.Customs.Vd.Bis
{
    /// <summary>
    /// Top section of the form. Its last box ends at y=243 (222+21), just above the 244 offset
    /// where the document descriptor places the second section.
    /// </summary>
    public class VdBis11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBis11UiModelDecriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbis11;

            // A nested item descriptor is built on the same VdBisUiModelController and fills the
            // 280x110 area at (153,5).
            Add(new VdBisItemControlUiModelDecriptor(controller.VdBisUiModelController), new Rectangle(153, 5, 280, 110));

            // Most value boxes use x=497 and width 90, which forms the right-hand column. V321
            // sits above this column at x=549 and also ends at x=587 (549+38 = 497+90).
            Add(controller.VdBisUiModelController.V11AVTextBox, new Rectangle(497, 139, 90, 21));
            Add(controller.VdBisUiModelController.V321TextBox, new Rectangle(549, 100, 38, 21));
            Add(controller.VdBisUiModelController.V11BLTextBox, new Rectangle(497, 166, 90, 21));

            Add(controller.VdBisUiModelController.V11AVKTextBox, new Rectangle(209, 191, 30, 21));
            // When lExchange is true, only V11AKU is shown, and it takes the x=245 slot. Otherwise
            // V11AKIE takes that slot and V11AKU moves 60 pixels right to x=305. The flag is read
            // only when this layout is built.
            if (controller.DataSource.Header.lExchange)
                Add(controller.VdBisUiModelController.V11AKUTextBox, new Rectangle(245, 191, 90, 21));
            else
            {
                Add(controller.VdBisUiModelController.V11AKIETextBox, new Rectangle(245, 191, 90, 21));
                Add(controller.VdBisUiModelController.V11AKUTextBox, new Rectangle(305, 191, 90, 21));
            }
            Add(controller.VdBisUiModelController.V12LTextBox, new Rectangle(497, 222, 89, 21));
        }
    }

    /// <summary>
    /// Second section at y=244. It holds the V13 and V14 boxes in the value column, with a gap
    /// between y=53 and y=145.
    /// </summary>
    public class VdBis12UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBis12UiModelDecriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbis12;

            Add(controller.VdBisUiModelController.V13ALTextBox, new Rectangle(497, 1, 90, 21));
            Add(controller.VdBisUiModelController.V13BLTextBox, new Rectangle(497, 23, 90, 21));
            Add(controller.VdBisUiModelController.V13CLTextBox, new Rectangle(497, 53, 90, 21));

            Add(controller.VdBisUiModelController.V14ALTextBox, new Rectangle(497, 145, 90, 21));
            Add(controller.VdBisUiModelController.V14BLTextBox, new Rectangle(497, 177, 90, 21));
            Add(controller.VdBisUiModelController.V14CLTextBox, new Rectangle(497, 208, 90, 21));
            Add(controller.VdBisUiModelController.V14DLTextBox, new Rectangle(497, 273, 90, 21));
        }
    }

    /// <summary>
    /// Third section at y=538. V17IKI is the only box outside the value column: a 150-pixel field
    /// at x=219.
    /// </summary>
    public class VdBis13UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBis13UiModelDecriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbis13;

            Add(controller.VdBisUiModelController.V15LTextBox, new Rectangle(497, 11, 90, 21));
            Add(controller.VdBisUiModelController.V16LTextBox, new Rectangle(497, 62, 90, 21));
            Add(controller.VdBisUiModelController.V17IKITextBox, new Rectangle(219, 84, 150, 21));
            Add(controller.VdBisUiModelController.V17ALTextBox, new Rectangle(497, 93, 90, 21));
            Add(controller.VdBisUiModelController.V17BLTextBox, new Rectangle(497, 124, 90, 21));
            Add(controller.VdBisUiModelController.V17CLTextBox, new Rectangle(497, 167, 90, 21));
            Add(controller.VdBisUiModelController.V18LTextBox, new Rectangle(497, 207, 90, 21));
        }
    }

    /// <summary>
    /// Fourth section at y=767. V19IKI and V21KIT are wider boxes to the left of the column, each
    /// roughly on the row of its V19L or V21L value.
    /// </summary>
    public class VdBis14UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBis14UiModelDecriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbis14;

            Add(controller.VdBisUiModelController.V19IKITextBox, new Rectangle(309, 4, 150, 21));
            Add(controller.VdBisUiModelController.V19LTextBox, new Rectangle(497, 11, 90, 21));
            Add(controller.VdBisUiModelController.V20LTextBox, new Rectangle(497, 52, 90, 21));

            Add(controller.VdBisUiModelController.V21KITTextBox, new Rectangle(244, 78, 200, 21));
            Add(controller.VdBisUiModelController.V21LTextBox, new Rectangle(497, 84, 90, 21));
            Add(controller.VdBisUiModelController.V22LTextBox, new Rectangle(497, 115, 90, 21));
            Add(controller.VdBisUiModelController.V23LTextBox, new Rectangle(497, 155, 90, 21));

        }
    }

    /// <summary>
    /// Last section at y=944, with a single V24L box over the vdbis15_nofooter bitmap.
    /// </summary>
    public class VdBis15UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBis15UiModelDecriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbis15_nofooter;

            Add(controller.VdBisUiModelController.V24LTextBox, new Rectangle(497, 10, 89, 21));
        }

    }
}
