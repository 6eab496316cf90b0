/*
 * Draws the first goods section over the bdkprk11 bitmap, using the BdBisDocumentUiModelController
 * reached through a BdDocumentUiModelController. Most fields sit at the same rectangles as in
 * Bis11UiModelDecriptor. In addition, D311r2 is placed between D311vs2 and D311ra, and D311r is 38
 * wide here rather than 30.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Preke11UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Preke11UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {

        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk11;

            Add(controller.BdBisDocumentUiModelController.D311vs, new Rectangle(64, 15, 62, 17));
            Add(controller.BdBisDocumentUiModelController.D311r, new Rectangle(128, 15, 38, 17));
            Add(controller.BdBisDocumentUiModelController.D311vs2, new Rectangle(174, 15, 59, 17));
            // D311r2 fills x 235 to 265, between D311vs2, which ends at 233, and D311ra, which
            // starts at 277.
            Add(controller.BdBisDocumentUiModelController.D311r2, new Rectangle(235, 15, 30, 17));
            Add(controller.BdBisDocumentUiModelController.D311ra, new Rectangle(277, 15, 146, 21));
            Add(controller.BdBisDocumentUiModelController.D311sar, new Rectangle(422, 38, 49, 17));
            Add(controller.BdBisDocumentUiModelController.D311vt, new Rectangle(45, 36, 375, 17));
            Add(controller.BdBisDocumentUiModelController.D311kn, new Rectangle(45, 53, 430, 17));
            Add(controller.BdBisDocumentUiModelController.D321, new Rectangle(426, 14, 29, 17));
            // Three 14-high rows at y 89, 103 and 117, the last one ending at 131.
            Add(controller.BdBisDocumentUiModelController.D312p1Eil3, new Rectangle(45, 89, 415, 14));
            Add(controller.BdBisDocumentUiModelController.D312p2Eil3, new Rectangle(45, 103, 415, 14));
            Add(controller.BdBisDocumentUiModelController.D312p3Eil3, new Rectangle(45, 117, 415, 14));

        }
    }
}
