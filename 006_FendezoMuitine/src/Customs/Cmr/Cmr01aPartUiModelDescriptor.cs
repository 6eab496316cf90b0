/*
 * Lays out the Cmr 01a part: sets its background bitmap, then places each control from the
 * controller at a fixed pixel rectangle over that image. The C01 and C02 blocks repeat the same
 * five-row pattern, and C03, C04 and C05P_D follow below them. Only the C05P_D boxes are given to
 * the controller as tab stops.
 */
namespace Fendezo.Muitine.Customs.Cmr
{
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Resources;
    using System.Collections.Generic;
    using System.Drawing;

    public class Cmr01aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr01aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            // Base initialization runs first, so the background image and control placements below
            // are applied on top of what the base sets up.
            base.InitializeComponents();
            BackgroundImage = BitmapResources.CmrPart01a;

            // Rows are 21 px high and stacked with no gap (13, 34, 55, 76, 97); each block starts
            // 13 px below the previous block's last row, e.g. 97 + 21 + 13 = 131.
            Add(controller.C01Controls.Title1TextBox, new Rectangle(34, 13, 352, 21));
            Add(controller.C01Controls.Title2TextBox, new Rectangle(34, 34, 352, 21));
            Add(controller.C01Controls.Address1PlainTextBox, new Rectangle(34, 55, 352, 21));
            Add(controller.C01Controls.Address2PlainTextBox, new Rectangle(34, 76, 352, 21));
            Add(controller.C01STextBox, new Rectangle(34, 97, 352, 21));

            Add(controller.C02Controls.Title1TextBox, new Rectangle(34, 131, 352, 21));
            Add(controller.C02Controls.Title2TextBox, new Rectangle(34, 152, 352, 21));
            Add(controller.C02Controls.Address1PlainTextBox, new Rectangle(34, 173, 352, 21));
            Add(controller.C02Controls.Address2PlainTextBox, new Rectangle(34, 194, 352, 21));
            Add(controller.C02STextBox, new Rectangle(34, 215, 352, 21));

            // The two C03 address rows are 314 px wide rather than 352, while the C03PAP row
            // returns to the full 352.
            Add(controller.C03Controls.Address1PlainTextBox, new Rectangle(34, 249, 314, 21));
            Add(controller.C03Controls.Address2PlainTextBox, new Rectangle(34, 270, 314, 21));
            Add(controller.C03PAPTextBox, new Rectangle(34, 291, 352, 21));

            Add(controller.C04VTextBox, new Rectangle(34, 325, 314, 21));
            Add(controller.C04STextBox, new Rectangle(34, 346, 314, 21));
            // The date box is 81 px wide and shares the 34 px left edge of the C04 rows.
            Add(controller.C04DDateBox, new Rectangle(34, 367, 81, 21));

            // The C05P_D rows start at x = 18, left of the 34 px column used above.
            Add(controller.C05P_D1TextBox, new Rectangle(18, 406, 352, 21));
            Add(controller.C05P_D2TextBox, new Rectangle(18, 427, 352, 21));
            Add(controller.C05P_D3TextBox, new Rectangle(18, 448, 352, 21));

            // Only the three C05P_D boxes are passed to SetTabStops; none of the C01 to C04
            // controls are in this list.
            controller.SetTabStops(new List<IUiControl>
            {
                controller.C05P_D1TextBox, controller.C05P_D2TextBox, controller.C05P_D3TextBox
            });

        }
    }
}
