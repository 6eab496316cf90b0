/*
 * Places five Bnd23UiModelController fields over the bdkbnd22 bitmap. D54V and D54D sit side by
 * side on the top row, and D54AT, D54P and D54A are stacked below them in a 275-wide column.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Bnd22UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd22UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkbnd22;

            Add(controller.Bnd23UiModelController.D54V, new Rectangle(10, 11, 170, 21));
            Add(controller.Bnd23UiModelController.D54D, new Rectangle(207, 11, 85, 21));
            // The stacked rows start 19 pixels apart at y 52, 71 and 90, with x moving from 9 to 8
            // on the last row.
            Add(controller.Bnd23UiModelController.D54AT, new Rectangle(9, 52, 275, 21));
            Add(controller.Bnd23UiModelController.D54P, new Rectangle(9, 71, 275, 21));
            Add(controller.Bnd23UiModelController.D54A, new Rectangle(8, 90, 275, 21));
        }
    }
}
