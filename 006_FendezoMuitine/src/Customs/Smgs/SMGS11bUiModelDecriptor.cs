/*
 * Lays out one section of the SMGS document editor by placing the shared controller's text boxes
 * at fixed pixel rectangles over the smgs11b background bitmap. InitializeComponents runs the base
 * setup first, then sets the image and adds every box. It then adds a red caption whose text
 * depends on an application setting, and last passes the controller a chosen tab order. The text
 * boxes belong to the controller, so this class decides only where they sit, which caption appears
 * and which boxes go into the tab list.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs11bUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public Smgs11bUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The rectangles below are pixel positions on this bitmap, so moving a box or
            // replacing the image means changing both together.
            BackgroundImage = BitmapResources.smgs11b;
            
            // S25Nr1 (x 1 to 39) and S25Nr2 (x 42 to 148) share the top row, and S25Nr3 spans the
            // full width from x 1 to 148 below them.
            Add(controller.S25Nr1TextBox,   new Rectangle( 1, 2, 39, 21));
            Add(controller.S25Nr2TextBox, new Rectangle(42, 2, 107, 21));

            Add(controller.S25Nr3TextBox, new Rectangle(1, 36, 148, 21));
            // The caption text is picked once, when the components are built, from the SMGS_SpNum
            // setting, so changing the setting later does not relabel a section already built.
            // Both branches use the same rectangle just under S25Nr3 (y 56, height 7), and only
            // the resource key differs.
            if (MuitineApplication.Environment.CustomsModule.SMGS_SpNum.Value)
                Add(GetCaptionLabel(Lang.GetString("spausdinamas")), new Rectangle(15, 56, 148, 7));
            else
                Add(GetCaptionLabel(Lang.GetString("nespausdinamas")), new Rectangle(15, 56, 148, 7));

            // S02Nr sits to the right of the S25 group. It, the three S25 boxes and the caption
            // are not in the list passed to SetTabStops at the end.
            Add(controller.S02NrTextBox, new Rectangle(151, 43, 206, 21));
            Add(controller.S03S1TextBox, new Rectangle(84, 69, 260, 20));
            Add(controller.S03S2TextBox, new Rectangle(84, 89, 260, 20));
            // Six S04 rows here and four S26 rows below are stacked with a 16 pixel step equal to
            // their height, so each row touches the next: S04P0 starts at y 125 and S04P5 ends at
            // y 221.
            Add(controller.S04P0TextBox, new Rectangle( 1, 125, 356, 16));
            Add(controller.S04P1TextBox, new Rectangle( 1, 141, 356, 16));
            Add(controller.S04P2TextBox, new Rectangle( 1, 157, 356, 16));
            Add(controller.S04P3TextBox, new Rectangle( 1, 173, 356, 16));
            Add(controller.S04P4TextBox, new Rectangle( 1, 189, 356, 16));
            Add(controller.S04P5TextBox, new Rectangle( 1, 205, 356, 16));
            Add(controller.S26Z1TextBox, new Rectangle( 1, 241, 356, 16));
            Add(controller.S26Z2TextBox, new Rectangle( 1, 257, 356, 16));
            Add(controller.S26Z3TextBox, new Rectangle( 1, 273, 356, 16));
            Add(controller.S26Z4TextBox, new Rectangle( 1, 289, 356, 16));

            // Five rows of five boxes form a grid. The S27, S28, S29, S30 and S31 columns start at
            // x 1, 133, 203, 223 and 293. The rows move down by 21 pixels (349, 370, 391, 412,
            // 433) with a height of 20, leaving a one pixel gap between rows.
            Add(controller.S27V1TextBox, new Rectangle(  1, 349, 131, 20));
            Add(controller.S28K1TextBox, new Rectangle(133, 349, 69, 20));
            Add(controller.S29A1TextBox, new Rectangle(203, 349, 19, 20));
            Add(controller.S30S1TextBox, new Rectangle(223, 349, 69, 20));
            Add(controller.S31S1TextBox, new Rectangle(293, 349, 69, 20));

            Add(controller.S27V2TextBox, new Rectangle(  1, 370, 131, 20));
            Add(controller.S28K2TextBox, new Rectangle(133, 370, 69, 20));
            Add(controller.S29A2TextBox, new Rectangle(203, 370, 19, 20));
            Add(controller.S30S2TextBox, new Rectangle(223, 370, 69, 20));
            Add(controller.S31S2TextBox, new Rectangle(293, 370, 69, 20));

            Add(controller.S27V3TextBox, new Rectangle(  1, 391, 131, 20));
            Add(controller.S28K3TextBox, new Rectangle(133, 391, 69, 20));
            Add(controller.S29A3TextBox, new Rectangle(203, 391, 19, 20));
            Add(controller.S30S3TextBox, new Rectangle(223, 391, 69, 20));
            Add(controller.S31S3TextBox, new Rectangle(293, 391, 69, 20));

            Add(controller.S27V4TextBox, new Rectangle(  1, 412, 131, 20));
            Add(controller.S28K4TextBox, new Rectangle(133, 412, 69, 20));
            Add(controller.S29A4TextBox, new Rectangle(203, 412, 19, 20));
            Add(controller.S30S4TextBox, new Rectangle(223, 412, 69, 20));
            Add(controller.S31S4TextBox, new Rectangle(293, 412, 69, 20));

            Add(controller.S27V5TextBox, new Rectangle(  1, 433, 131, 20));
            Add(controller.S28K5TextBox, new Rectangle(133, 433, 69, 20));
            Add(controller.S29A5TextBox, new Rectangle(203, 433, 19, 20));
            Add(controller.S30S5TextBox, new Rectangle(223, 433, 69, 20));
            Add(controller.S31S5TextBox, new Rectangle(293, 433, 69, 20));

            // Only the boxes listed here are passed to SetTabStops. The list runs down the grid
            // column by column, all five S27 boxes and then all five S28 boxes and so on, rather
            // than across each row.
            controller.SetTabStops(new System.Collections.Generic.List<IUiControl>() {
                controller.S03S1TextBox,
                controller.S03S2TextBox,
                controller.S04P0TextBox,
                controller.S04P1TextBox,
                controller.S04P2TextBox,
                controller.S04P3TextBox,
                controller.S04P4TextBox,
                controller.S04P5TextBox,
                controller.S26Z1TextBox,
                controller.S26Z2TextBox,
                controller.S26Z3TextBox,
                controller.S26Z4TextBox, 
 
                controller.S27V1TextBox,
                controller.S27V2TextBox,
                controller.S27V3TextBox,
                controller.S27V4TextBox,
                controller.S27V5TextBox,

                controller.S28K1TextBox,
                controller.S28K2TextBox,
                controller.S28K3TextBox,
                controller.S28K4TextBox,
                controller.S28K5TextBox,

                controller.S29A1TextBox,
                controller.S29A2TextBox,
                controller.S29A3TextBox,
                controller.S29A4TextBox,
                controller.S29A5TextBox,

                controller.S30S1TextBox,
                controller.S30S2TextBox,
                controller.S30S3TextBox,
                controller.S30S4TextBox,
                controller.S30S5TextBox,

                controller.S31S1TextBox,
                controller.S31S2TextBox,
                controller.S31S3TextBox,
                controller.S31S4TextBox,
                controller.S31S5TextBox,
            });
        }

        /// <summary>
        /// Used only for the setting-dependent caption above. It takes the caption returned by the
        /// controller's GetDocumentCaption, called with the given text and the fixed arguments 7, 0
        /// and null, and turns its foreground red before returning it.
        /// </summary>
        private IUiControl GetCaptionLabel(string text)
        {
            IUiControl caption = controller.GetDocumentCaption(text, 7, 0, null);
            caption.ForeColor = System.Drawing.Color.Red;
            return caption;
        }
    }
}
