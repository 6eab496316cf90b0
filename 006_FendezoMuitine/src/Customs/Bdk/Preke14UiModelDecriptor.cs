/*
 * Fills the bdkprk14 column. The UNDG picker, the loading and unloading places and the transport
 * picker come from BdkDocumentUiModelController, while D35 comes from
 * BdBisDocumentUiModelController.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Preke14UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {

        public Preke14UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkprk14;

            // All five controls share x 19 and height 21, starting 38 pixels apart at y 16, 54,
            // 92, 130 and 168.
            Add(controller.BdkDocumentUiModelController.UNDGPicker, new Rectangle(19, 16, 63, 21));
            Add(controller.BdkDocumentUiModelController.PlaceOfLoadingTextBox, new Rectangle(19, 54, 275, 21));
            Add(controller.BdkDocumentUiModelController.PlaceOfUnLoadingTextBox, new Rectangle(19, 92, 275, 21));
            Add(controller.BdBisDocumentUiModelController.D35, new Rectangle(19, 130, 121, 21));
            Add(controller.BdkDocumentUiModelController.TranspMbPicker, new Rectangle(19, 168, 30, 21));
        }
    }
}
