/*
 * Lays out the last part of the form over the CmrPart03b bitmap as two side-by-side columns of
 * four lines, C25R on the left and C26M on the right. It then passes every control to the
 * controller as a tab stop.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Linq;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr03bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr03bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.CmrPart03b;

            // Both columns step 21 pixels per row from y 18. The C25R boxes are 18 high, leaving a
            // 3-pixel gap, while the C26M boxes are 21 high and touch.
            Add(controller.C25R1TextBox, new System.Drawing.Rectangle(4, 18, 183, 18));
            Add(controller.C25R2TextBox, new System.Drawing.Rectangle(4, 39, 183, 18));
            Add(controller.C25R3TextBox, new System.Drawing.Rectangle(4, 60, 183, 18));
            Add(controller.C25R4TextBox, new System.Drawing.Rectangle(4, 81, 183, 18));
            Add(controller.C26M1TextBox, new System.Drawing.Rectangle(200, 18, 170, 21));
            Add(controller.C26M2TextBox, new System.Drawing.Rectangle(200, 39, 170, 21));
            Add(controller.C26M3TextBox, new System.Drawing.Rectangle(200, 60, 170, 21));
            Add(controller.C26M4TextBox, new System.Drawing.Rectangle(200, 81, 170, 21));

            // Passes every ControlsList entry in list order; Cast throws if any entry is not an
            // IUiControl.
            controller.SetTabStops(ControlsList.Cast<IUiControl>().ToList());
        }
    }
}
