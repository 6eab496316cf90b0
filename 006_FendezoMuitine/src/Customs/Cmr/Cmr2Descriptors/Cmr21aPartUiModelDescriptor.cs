/*
 * Lays out the top band of this CMR form part over its background image, with the C01 group in a
 * left column and the C02 group in a right column. Each column stacks the group's two title boxes,
 * two address boxes and its S text box. The left column sits at x=26 and is 350 wide; the right
 * one sits at x=406 and is 360 wide. All controls are instances held by the shared controller, so
 * this class only positions them.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Drawing;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr21aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr21aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();


            BackgroundImage = BitmapResources.CmrPart21a;

            // Rows are 21 high and start 21 apart (16, 37, 58, 79, 100), so the boxes touch
            // without overlapping. Changing one height or y means shifting every row below it.
            Add(controller.C01Controls.Title1TextBox, new Rectangle(26, 16, 350, 21));
            Add(controller.C01Controls.Title2TextBox, new Rectangle(26, 37, 350, 21));
            Add(controller.C01Controls.Address1PlainTextBox, new Rectangle(26, 58, 350, 21));
            Add(controller.C01Controls.Address2PlainTextBox, new Rectangle(26, 79, 350, 21));
            Add(controller.C01STextBox, new Rectangle(26, 100, 350, 21));

            Add(controller.C02Controls.Title1TextBox, new Rectangle(406, 16, 360, 21));
            Add(controller.C02Controls.Title2TextBox, new Rectangle(406, 37, 360, 21));
            Add(controller.C02Controls.Address1PlainTextBox, new Rectangle(406, 58, 360, 21));
            Add(controller.C02Controls.Address2PlainTextBox, new Rectangle(406, 79, 360, 21));
            Add(controller.C02STextBox, new Rectangle(406, 100, 360, 21));
        }
    }
}
