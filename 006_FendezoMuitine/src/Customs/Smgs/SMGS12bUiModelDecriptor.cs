/*
 * Builds one row of goods boxes for each SmgsGood in the controller's data source over the smgs12b
 * bitmap, then passes most of the resulting controls to the controller as the tab order. A setting
 * chooses between one wide box and three narrower ones at the start of each row. The last three
 * columns, S12, S13 and S32, are the same in both layouts.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs12bUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public Smgs12bUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
        {
        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.smgs12b;

            // dy is the vertical offset of the current row: row n starts at y 56 + 19n, so the
            // second good lands at y 75 and rows touch with no gap. An empty Goods list adds no
            // rows.
            int dy = 0; 
            foreach (SmgsGood good in controller.DataSource.Goods)
            {
                // Both branches cover x 21 to 491, so the S12, S13 and S32 columns line up
                // whichever layout is chosen.
                if (MuitineApplication.Environment.CustomsModule.SMGS_OldLnt)
                {
                    Add(controller.GetGoodsTextBox(good.SXX.SXX, 451), new Rectangle( 21, 56 + dy, 471, 19));
                }
                else
                {
                    Add(controller.GetGoodsTextBox(good.S09.S09, 103), new Rectangle(21, 56 + dy, 113, 19));
                    Add(controller.GetGoodsTextBox(good.S10.S10, 372), new Rectangle(136, 56 + dy, 95, 19));
                    Add(controller.GetGoodsTextBox(good.S11.S11, 259), new Rectangle(233, 56 + dy, 259, 19));
                }

                Add(controller.GetGoodsTextBox(good.S12.S12, 105), new Rectangle(494, 56 + dy, 59, 19));
                Add(controller.GetGoodsTextBox(good.S13.S13, 105), new Rectangle(554, 56 + dy, 100, 19));
                Add(controller.GetGoodsTextBox(good.S32.S32, 105), new Rectangle(658, 56 + dy, 112, 19));
                dy += 19;
            }

            // GetRange(1, Count - 2) drops the first and the last entry of ControlsList, so with 8
            // entries it keeps indices 1 to 6. ControlsList needs at least two entries here, or
            // GetRange throws ArgumentOutOfRangeException.
            controller.SetTabStops(ControlsList.Cast<IUiControl>().ToList().GetRange(1, ControlsList.Count-2));
        }
    }
}
