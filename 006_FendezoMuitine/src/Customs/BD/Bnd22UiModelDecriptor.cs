/*
 * Lays out the D48 and D49 controls of the Bnd22 part in two rows over its background bitmap,
 * taking them from the controller's Bnd22UiModelController. It adds a summary display below them
 * when the first good has a taxes part.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.Messages;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Bnd22UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd22UiModelDecriptor(BdDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.Bnd22;
            Add(controller.Bnd22UiModelController.D48SarButton, new Rectangle(114, 1, 66, 19));
            Add(controller.Bnd22UiModelController.D48PPicker, new Rectangle(0, 21, 26, 21));
            Add(controller.Bnd22UiModelController.D48NContainer, new Rectangle(26, 21, 155, 21));
            Add(controller.Bnd22UiModelController.D49TPicker, new Rectangle(182, 21, 28, 21));
            Add(controller.Bnd22UiModelController.D49KPicker, new Rectangle(212, 21, 88, 21));
            Add(controller.Bnd22UiModelController.D49SPicker, new Rectangle(302, 21, 38, 21));
            // The summary container comes from the BdBisDocumentUiModelController and is placed by
            // a Point only, at y 44, just under the row that spans y 21 to 42.
            if (controller.DataSource.Header.FirstGood.HasTaxesPart)
                Add(controller.BdBisDocumentUiModelController.SummaryDisplayContainer, new Point(0, 44));
        }
    }
}
