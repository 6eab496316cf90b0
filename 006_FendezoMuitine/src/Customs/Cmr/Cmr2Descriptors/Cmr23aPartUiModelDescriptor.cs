/*
 * Places two disabled date boxes across the top at y=15, then a two-row table at y=51 and y=72.
 * Most columns hold a pair of boxes, numbered 1 and 2, in the same x span. C23KL is the only
 * column with a single box. Columns start at x=1, 116, 240, 390, 505 and 628. Neighbouring columns
 * touch, except for gaps after 368 (240+128) and after 485 (390+95).
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr23aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr23aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();


            BackgroundImage = BitmapResources.CmrPart23a;

            // These are the controller's C04DDisabledDateBox and C03DDisabledDateBox. They are
            // separate members from the C04DDateBox and C03DDateBox placed in part 21b.
            Add(controller.C04DDisabledDateBox, new Rectangle(268, 15, 100, 21));
            Add(controller.C03DDisabledDateBox, new Rectangle(657, 15, 100, 21));
            Add(controller.C00_11_11TextBox, new Rectangle(1, 51, 114, 21));
            Add(controller.C00_11_12TextBox, new Rectangle(1, 72, 114, 21));
            Add(controller.C23KLTextBox, new Rectangle(116, 51, 123, 21));
            Add(controller.C25R1TextBox, new Rectangle(240, 51, 128, 21));
            Add(controller.C25R2TextBox, new Rectangle(240, 72, 128, 21));
            Add(controller.C00_11_41TextBox, new Rectangle(390, 51, 95, 21));
            Add(controller.C00_11_42TextBox, new Rectangle(390, 72, 95, 21));
            Add(controller.C23V1TextBox, new Rectangle(505, 51, 122, 21));
            Add(controller.C23V2TextBox, new Rectangle(505, 72, 122, 21));
            Add(controller.C15A_S1TextBox, new Rectangle(628, 51, 141, 21));
            Add(controller.C15A_S2TextBox, new Rectangle(628, 72, 141, 21));
        }
    }
}
