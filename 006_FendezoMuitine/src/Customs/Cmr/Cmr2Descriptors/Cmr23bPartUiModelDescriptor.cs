/*
 * Places C21S and C21D boxes on a top row at y=0, then three columns below them. The first column
 * holds four C00_14 rows at x=1 from y=33. The second holds the C16Controls title and address rows
 * at x=268 from y=28. The third holds five C00_16 rows at x=531 from y=12. Because the columns
 * start at different heights, the C00_14 and C00_16 columns both end at y=117 (96+21), while the
 * C16 column ends at 112.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr23bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr23bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();


            BackgroundImage = BitmapResources.CmrPart23b;

            Add(controller.C21STextBox, new Rectangle(66, 0, 138, 21));
            Add(controller.C21DDateBox, new Rectangle(236, 0, 81, 21));

            Add(controller.C00_14_1, new Rectangle(1, 33, 266, 21));
            Add(controller.C00_14_2, new Rectangle(1, 54, 266, 21));
            Add(controller.C00_14_3, new Rectangle(1, 75, 266, 21));
            Add(controller.C00_14_4, new Rectangle(1, 96, 266, 21));

            Add(controller.C16Controls.Title1TextBox, new Rectangle(268, 28, 262, 21));
            Add(controller.C16Controls.Title2TextBox, new Rectangle(268, 49, 262, 21));
            Add(controller.C16Controls.Address1PlainTextBox, new Rectangle(268, 70, 262, 21));
            Add(controller.C16Controls.Address2PlainTextBox, new Rectangle(268, 91, 262, 21));

            // This column has five rows, so it starts higher, at y=12; its last row then lines up
            // with the last C00_14 row at y=96.
            Add(controller.C00_16_1, new Rectangle(531, 12, 238, 21));
            Add(controller.C00_16_2, new Rectangle(531, 33, 238, 21));
            Add(controller.C00_16_3, new Rectangle(531, 54, 238, 21));
            Add(controller.C00_16_4, new Rectangle(531, 75, 238, 21));
            Add(controller.C00_16_5, new Rectangle(531, 96, 238, 21));
         
        }
    }
}
