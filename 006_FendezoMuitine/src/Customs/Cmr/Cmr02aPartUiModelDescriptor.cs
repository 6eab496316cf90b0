/*
 * Builds the goods grid. For each entry in the data source's GoodsForForm it adds one row of five
 * controls across fixed columns, then passes all controls to the controller as tab stops.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Windows.Forms;
using System.Linq;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr02aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr02aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.CmrPart02a;

            // Rows start at y 21 and advance 22 pixels, 21 high plus a 1-pixel gap; the third
            // entry lands at 21 + 2 × 22 = 65. An empty GoodsForForm adds no rows.
            var index = 21;
            foreach (var blank in controller.DataSource.GoodsForForm)
            {
                Add(controller.GetGoodControl(blank.EilNr, 20, 11, true, false, 2), new System.Drawing.Rectangle(10, index, 20, 21));
                Add(controller.GetGoodControl(blank.C06.C06K, 456, 11, true, false, 2), new System.Drawing.Rectangle(30, index, 436, 21));
                Add(controller.GetDocumentTextBox(blank.C10.C10S, 10, 95, null), new System.Drawing.Rectangle(478, index, 95, 21));
                // The last two columns share x and width with the C11BRSum and C12TSum boxes of
                // the 02b part, which sits below this grid, so each sum lines up under its column.
                Add(controller.GetGoodControl(blank.C11.C11BR, 95, 11, false, true, 3), new System.Drawing.Rectangle(576, index, 95, 21));
                Add(controller.GetGoodControl(blank.C12.C12T, 97, 11, false, true, 3), new System.Drawing.Rectangle(672, index, 97, 21));

                index = index + 22;
            }

            controller.SetTabStops(ControlsList.Cast<IUiControl>().ToList());
        }
    }
}
