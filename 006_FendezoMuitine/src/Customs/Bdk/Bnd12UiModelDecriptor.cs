/*
 * Lays out Bnd12UiModelController's header fields over the bdkbnd12 bitmap, turning on the
 * controller's edit mode before any control is placed.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class Bnd12UiModelDecriptor : Core.Document.MuitineDocumentPartUiModelDescriptor<Bnd12UiModelController>
    {
        public Bnd12UiModelDecriptor(Bnd12UiModelController controller) : base(controller)
        {
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.bdkbnd12;
            // Set on the controller before the Add calls below, so the flag is already true when
            // controls are attached.
            controller.IsEditMode = true;

            // The chained Add puts YpatAplPicker on the same row as D011Picker, at x 81.
            Add(controller.D011Picker, new Rectangle(15, 32, 31, 21)).Add(controller.YpatAplPicker, new Rectangle(81, 32, 30, 21));
            Add(controller.D031TextBox, new Rectangle(1, 67, 29, 21));
            Add(controller.D032TextBox, new Rectangle(31, 67, 37, 21));
            Add(controller.D05IntegerTextBox, new Rectangle(75, 67, 48, 21));
            Add(controller.D06IntegerTextBox, new Rectangle(1, 101, 82, 21));
            Add(controller.D07TextBox, new Rectangle(85, 101, 216, 21));
            // The text box and the date box for L0AD get identical bounds, so both occupy one spot
            // on the form.
            Add(controller.L0ADTextBox, new Rectangle(211, 46, 123, 21));
            Add(controller.L0ADDateBox, new Rectangle(211, 46, 123, 21));
            Add(controller.L0AMPicker, new Rectangle(211, 70, 131, 21));
            // Cleared after placement, taking D07TextBox out of the keyboard tab order.
            controller.D07TextBox.TabStop = false;
        }
    }
}
