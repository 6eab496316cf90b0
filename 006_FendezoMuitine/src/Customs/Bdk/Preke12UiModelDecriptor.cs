/*
 * Places the commodity code fields, their links, and the D33s caption and control over the
 * bdkprk12 bitmap through BdBisDocumentUiModelController.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Preke12UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Preke12UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk12;

            Add(controller.BdBisDocumentUiModelController.D33, new Rectangle(19, 14, 82, 21));
            // D33Link sits in the gap between D33, which ends at x 101, and D332, which starts at
            // 110.
            Add(controller.BdBisDocumentUiModelController.D33Link, new Rectangle(101, 18, 8, 13));
            Add(controller.BdBisDocumentUiModelController.D332, new Rectangle(110, 14, 33, 21));
            // The caption's x is fixed at 154 and does not depend on the header's document type.
            Add(controller.BdBisDocumentUiModelController.D33sCaption, new Rectangle(154, 17, 104, 14));
            Add(controller.BdBisDocumentUiModelController.D33s, new Rectangle(259, 13, 13, 18));
            Add(controller.BdBisDocumentUiModelController.LitarLink, new Rectangle(89, 0, 31, 16));
            Add(controller.BdBisDocumentUiModelController.TaricLink, new Rectangle(123, 0, 32, 16));
            // D33s is taken out of the tab order after it has been placed.
            controller.BdBisDocumentUiModelController.D33s.TabStop = false;
        }
    }
}
