/*
 * Draws the D441 to D445 rows and the documents list button over the bdkprk13 bitmap, taking them
 * from BdBisDocumentUiModelController. The button is added first, then the rows in order, stacked
 * at x 35 and each 370 wide.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Preke13UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Preke13UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.bdkprk13;
            // The button stands right of the rows at x 419, level with D441 at y 11.
            Add(controller.BdBisDocumentUiModelController.DocumentsListButton,new Rectangle(419, 11, 49, 18));
            Add(controller.BdBisDocumentUiModelController.D441, new Rectangle(35, 11, 370, 18));
            Add(controller.BdBisDocumentUiModelController.D442, new Rectangle(35, 28, 370, 18));
            Add(controller.BdBisDocumentUiModelController.D443, new Rectangle(35, 45, 370, 18));
            Add(controller.BdBisDocumentUiModelController.D444, new Rectangle(35, 61, 370, 18));
            Add(controller.BdBisDocumentUiModelController.D445, new Rectangle(35, 77, 370, 18));
        }
    }
}
