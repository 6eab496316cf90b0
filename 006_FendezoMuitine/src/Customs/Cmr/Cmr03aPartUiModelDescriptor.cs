/*
 * Lays out the part below the C13 block. It places the C14 line, the C15A lines, the C20Y box, the
 * C21 text and date, the C22 VAL and MIN pairs with two text lines, and the C23 and C24 fields. As
 * in the 02b part, the bitmap depends on whether the document type is Package or ExciseContract.
 * The tab order is an explicit list of thirteen text lines rather than everything added, so the
 * shorter single-value boxes are left out of it.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr03aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr03aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Uses the same type test as the 02b part, so both parts switch to their alternate
            // bitmaps for the same documents.
            if (controller.DataSource.Header.CmrType == CmrDocumentType.Package || controller.DataSource.Header.CmrType == CmrDocumentType.ExciseContract)
                BackgroundImage = BitmapResources.CmrPart03a2;
            else
                BackgroundImage = BitmapResources.CmrPart03a;

            Add(controller.C14TextBox, new System.Drawing.Rectangle(96, 0, 584, 21));

            Add(controller.C15A_S1TextBox, new System.Drawing.Rectangle(34, 34, 352, 21));
            Add(controller.C15A_S2TextBox, new System.Drawing.Rectangle(34, 55, 352, 21));
            Add(controller.C15A_S3TextBox, new System.Drawing.Rectangle(34, 76, 352, 21));

            // C20Y_S3 sits above the other three C20Y lines and is right-aligned with them: 569 +
            // 198 = 767 = 420 + 347. These rows are 18 high and 18 apart.
            Add(controller.C20Y_S3TextBox, new System.Drawing.Rectangle(569, 24, 198, 18));
            Add(controller.C20Y_S1TextBox, new System.Drawing.Rectangle(420, 42, 347, 18));
            Add(controller.C20Y_S2TextBox, new System.Drawing.Rectangle(420, 60, 347, 18));
            Add(controller.C20Y_S4TextBox, new System.Drawing.Rectangle(420, 78, 347, 18));

            Add(controller.C21STextBox, new System.Drawing.Rectangle(81, 102, 138, 21));
            Add(controller.C21DDateBox, new System.Drawing.Rectangle(267, 102, 81, 21));

            // Two rows of VAL and MIN pairs sit at y 124 and 144, and each box is 26 wide. The C22
            // text lines below them are only 14 high and stacked 14 apart (165, 179).
            Add(controller.C22VAL1TextBox, new System.Drawing.Rectangle(135, 124, 26, 18));
            Add(controller.C22MIN1TextBox, new System.Drawing.Rectangle(186, 124, 26, 18));
            Add(controller.C22VAL2TextBox, new System.Drawing.Rectangle(135, 144, 26, 18));
            Add(controller.C22MIN2TextBox, new System.Drawing.Rectangle(186, 144, 26, 18));
            Add(controller.C22_S1TextBox, new System.Drawing.Rectangle(5, 165, 230, 14));
            Add(controller.C22_S2TextBox, new System.Drawing.Rectangle(5, 179, 230, 14));

            Add(controller.C23KLTextBox, new System.Drawing.Rectangle(340, 128, 128, 21));
            Add(controller.C23KLDTextBox, new System.Drawing.Rectangle(488, 128, 26, 21));
            Add(controller.C23V1TextBox, new System.Drawing.Rectangle(320, 151, 190, 21));
            Add(controller.C23V2TextBox, new System.Drawing.Rectangle(320, 172, 190, 21));
            // The C24 lines use the same y values and size as the C22 text lines, repeating them
            // on the right side of the part.
            Add(controller.C24S1TextBox, new System.Drawing.Rectangle(540, 165, 230, 14));
            Add(controller.C24S2TextBox, new System.Drawing.Rectangle(540, 179, 230, 14));

            // C20Y_S3 comes first among the C20Y lines, matching its position above S1. C14, the
            // C21 boxes, the VAL and MIN boxes, C23KL and C23KLD are not listed.
            controller.SetTabStops(new List<IUiControl>() { 
                controller.C15A_S1TextBox,
                controller.C15A_S2TextBox,
                controller.C15A_S3TextBox,
                controller.C20Y_S3TextBox,
                controller.C20Y_S1TextBox,
                controller.C20Y_S2TextBox,
                controller.C20Y_S4TextBox,
                controller.C22_S1TextBox,
                controller.C22_S2TextBox,
                controller.C23V1TextBox,
                controller.C23V2TextBox,
                controller.C24S1TextBox,
                controller.C24S2TextBox });
        }
    }
}
