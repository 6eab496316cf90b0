/*
 * Places the controls of the second VD header section over the vdbnd2 bitmap at fixed rectangles,
 * taking each one from VdHeaderUiModelController. Questions V07, V08 and V09 each get a Q/QN
 * check-box pair, followed by text lines. The lower area holds V10A and the D54 and D14 fields.
 * The only data-dependent step is DTextBox visibility.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Vd
{
    public class VdHeader2UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdDocumentUiModelController>
    {
        public VdHeader2UiModelDecriptor(VdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.vdbnd2;

            Add(controller.VdHeaderUiModelController.V06TTextBox, new Rectangle(22, 13, 453, 21));
            // Each Q/QN pair shares one row, with Q at x=499 and QN at x=550 (x=549 for V09).
            Add(controller.VdHeaderUiModelController.V07AQCheckBox, new Rectangle(499, 44, 15, 19));
            Add(controller.VdHeaderUiModelController.V07AQNCheckBox, new Rectangle(550, 44, 15, 19));
            Add(controller.VdHeaderUiModelController.V07BQCheckBox, new Rectangle(499, 75, 15, 19));
            Add(controller.VdHeaderUiModelController.V07BQNCheckBox, new Rectangle(550, 75, 15, 19));
            Add(controller.VdHeaderUiModelController.V07CQCheckBox, new Rectangle(499, 106, 15, 19));
            Add(controller.VdHeaderUiModelController.V07CQNCheckBox, new Rectangle(550, 106, 15, 19));
            // These rows are 21 pixels apart (149 and 170), the same as the box height, so the
            // lines stack with no gap. The V08 and V09 text lines follow the same spacing.
            Add(controller.VdHeaderUiModelController.V071TextBox, new Rectangle(5, 149, 500, 21));
            Add(controller.VdHeaderUiModelController.V072TextBox, new Rectangle(5, 170, 500, 21));
            Add(controller.VdHeaderUiModelController.V08AQCheckBox, new Rectangle(499, 219, 15, 19));
            Add(controller.VdHeaderUiModelController.V08AQNCheckBox, new Rectangle(550, 219, 15, 19));
            Add(controller.VdHeaderUiModelController.V08BQCheckBox, new Rectangle(499, 259, 15, 19));
            Add(controller.VdHeaderUiModelController.V08BQNCheckBox, new Rectangle(550, 259, 15, 19));
            Add(controller.VdHeaderUiModelController.V081TTextBox, new Rectangle(5, 303, 453, 21));
            Add(controller.VdHeaderUiModelController.V082TTextBox, new Rectangle(5, 324, 453, 21));
            Add(controller.VdHeaderUiModelController.V083TTextBox, new Rectangle(5, 345, 453, 21));
            Add(controller.VdHeaderUiModelController.V09AQCheckBox, new Rectangle(499, 417, 15, 19));
            Add(controller.VdHeaderUiModelController.V09AQNCheckBox, new Rectangle(549, 417, 15, 19));
            Add(controller.VdHeaderUiModelController.V09BQCheckBox, new Rectangle(499, 451, 15, 19));
            Add(controller.VdHeaderUiModelController.V09BQNCheckBox, new Rectangle(549, 451, 15, 19));
            Add(controller.VdHeaderUiModelController.V091TTextBox, new Rectangle(5, 516, 500, 21));
            Add(controller.VdHeaderUiModelController.V092TTextBox, new Rectangle(5, 537, 500, 21));
            Add(controller.VdHeaderUiModelController.V10ATextBox, new Rectangle(576, 600, 100, 21));
            Add(controller.VdHeaderUiModelController.D54VTextBox, new Rectangle(564, 635, 170, 21));
            Add(controller.VdHeaderUiModelController.D54DTextBox, new Rectangle(564, 656, 100, 21));
            Add(controller.VdHeaderUiModelController.D54ATTextBox, new Rectangle(495, 694, 275, 21));
            Add(controller.VdHeaderUiModelController.D54PTextBox, new Rectangle(495, 713, 275, 21));
            Add(controller.VdHeaderUiModelController.D14LTextBox, new Rectangle(598, 732, 275, 21));
            // DTextBox shares the D14L row (y=733 against y=732) and sits to its left.
            Add(controller.VdHeaderUiModelController.DTextBox, new Rectangle(495, 733, 105, 21));
            // DTextBox is visible only when DeclarantCertificateNo holds non-whitespace text;
            // null, empty or blank values hide it. This is evaluated once, when the layout is
            // built.
            controller.VdHeaderUiModelController.DTextBox.Visible = !string.IsNullOrWhiteSpace(controller.VdHeaderUiModelController.DataSource.DeclarantCertificateNo.Value);

        }
    }
}
