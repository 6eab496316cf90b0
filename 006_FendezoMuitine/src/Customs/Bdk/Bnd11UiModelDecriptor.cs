/*
 * Places controls of several sub-controllers, reached through one BdDocumentUiModelController,
 * onto the bdkbnd1113 background. These are a description box, the D50 party block from
 * Bnd23UiModelController, and a grid of Bnd11UiModelController fields and pickers. Positions are
 * fixed pixel rectangles, so moving a control means editing its Rectangle to match the bitmap.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;


namespace Fendezo.Muitine.Customs.Bdk
{
    public class Bnd11UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd11UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkbnd1113;

            Add(controller.Bnd11UiModelController.BdDescriptionTextBox, new Rectangle(55, 0, 200, 17));
            // Add returns an object with its own Add, so these three calls chain. The EORI box
            // ends at x 180 + 186 = 366, where LtButton starts, and UzButton follows at 366 + 17 =
            // 383, reaching 400.
            Add(controller.Bnd23UiModelController.D50.EoriNrTextBox, new Rectangle(180, 20, 186, 17)).
            Add(controller.Bnd23UiModelController.D50.LtButton, new Rectangle(366, 20, 17, 17)).
            Add(controller.Bnd23UiModelController.D50.UzButton, new Rectangle(383, 20, 17, 17));
            Add(controller.Bnd23UiModelController.D50.Title1TextBox, new Rectangle(78, 54, 321, 17));
            Add(controller.Bnd23UiModelController.D50.Title2TextBox, new Rectangle(78, 71, 321, 17));
            Add(controller.Bnd23UiModelController.D50.AddressesContainer, new Rectangle(78, 88, 321, 34));

            // The D21Sar button sits just above D21TTextBox, whose right edge at 35 + 324 = 359
            // leaves room for the D21S picker at x 361.
            Add(controller.Bnd11UiModelController.D21SarButton, new Rectangle(295, 122, 63, 16));
            Add(controller.Bnd11UiModelController.D21TTextBox, new Rectangle(35, 134, 324, 21));
            Add(controller.Bnd11UiModelController.D21SPicker, new Rectangle(361, 133, 38, 21));
            Add(controller.Bnd11UiModelController.D25SPicker, new Rectangle(35, 167, 30, 21));
            Add(controller.Bnd11UiModelController.Atv1FullDateTextBox, new Rectangle(255, 169, 140, 21));
            // The picker grid has two rows, at y 202/203 and 237, and three columns at x 37, 155
            // and 285, each 103 wide.
            Add(controller.Bnd11UiModelController.D29KPicker, new Rectangle(37, 202, 103, 21));
            Add(controller.Bnd11UiModelController.D30Picker, new Rectangle(155, 202, 103, 21));
            Add(controller.Bnd11UiModelController.D511KPicker, new Rectangle(285, 203, 103, 21));
            Add(controller.Bnd11UiModelController.D512KPicker, new Rectangle(37, 237, 103, 21));
            Add(controller.Bnd11UiModelController.D513KPicker, new Rectangle(155, 237, 103, 21));
            Add(controller.Bnd11UiModelController.D514KPicker, new Rectangle(285, 237, 103, 21));
            // TranzSalTextBox lies right of the x 400 edge used by the party block, starting at x
            // 410 and spanning 355 pixels.
            Add(controller.Bnd11UiModelController.TranzSalTextBox, new Rectangle(410, 137, 355, 21));
        }
    }
}
