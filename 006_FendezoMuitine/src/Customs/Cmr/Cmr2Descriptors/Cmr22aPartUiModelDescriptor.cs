/*
 * Builds one row per entry in DataSource.GoodsForForm over this part's background image. Each row
 * pairs a 550-wide C06K control on the left with a 175-wide C10S control on the right. Both
 * controls are produced by the controller's GetGoodControl.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr22aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr22aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            

            BackgroundImage = BitmapResources.CmrPart22a;

            // Rows are 21 high but step by 22, leaving a 1-pixel gap: the first three rows start
            // at 16, 38 and 60. An empty GoodsForForm leaves only the background.
            int currentVerticalPosition = 16;

            foreach (var good in controller.DataSource.GoodsForForm)
            {
                Add(controller.GetGoodControl(good.C06.C06K, 550, 11, true), new Rectangle(22, currentVerticalPosition, 550, 21));
                Add(controller.GetGoodControl(good.C10.C10S, 175, 11, true), new Rectangle(594, currentVerticalPosition, 175, 21));
                currentVerticalPosition += 22;
            }
        }


    }
}
