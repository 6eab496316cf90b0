/*
 * Lays out one fixed-size part of the CMR form. It sets the background bitmap, then places text
 * boxes taken from the controller for the C16, C17 and C18 groups at pixel rectangles over that
 * image. Finally it hands every control in ControlsList to the controller as its tab stop list.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Linq;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr01bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr01bPartUiModelDescriptor(CmrDocumentUiModelController controller) :base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.CmrPart01b;

            // 16 laukas
            Add(controller.C16Controls.Title1TextBox, new System.Drawing.Rectangle(33, 13, 347, 21));
            // Rows are 21 pixels tall and start 21 pixels apart (13, 34, 55, ...), so each box
            // touches the one above with no gap.
            Add(controller.C16Controls.Title2TextBox, new System.Drawing.Rectangle(33, 34, 347, 21));

            Add(controller.C16Controls.Address1PlainTextBox, new System.Drawing.Rectangle(33, 55, 347, 21));
            Add(controller.C16Controls.Address2PlainTextBox, new System.Drawing.Rectangle(33, 76, 347, 21));
            Add(controller.C16STextBox, new System.Drawing.Rectangle(33, 97, 347, 21));


            // 17 laukas
            Add(controller.C17Controls.Title1TextBox, new System.Drawing.Rectangle(33, 131, 347, 21));
            Add(controller.C17Controls.Title2TextBox, new System.Drawing.Rectangle(33, 152, 347, 21));

            Add(controller.C17Controls.Address1PlainTextBox, new System.Drawing.Rectangle(33, 173, 347, 21));
            Add(controller.C17Controls.Address2PlainTextBox, new System.Drawing.Rectangle(33, 194, 347, 21));
            Add(controller.C17STextBox, new System.Drawing.Rectangle(33, 215, 347, 21));

            // 18 laukas
            Add(controller.C18V_S1TextBox, new System.Drawing.Rectangle(23, 249, 352, 21));
            Add(controller.C18V_S2TextBox, new System.Drawing.Rectangle(23, 270, 352, 21));
            Add(controller.C18V_S3TextBox, new System.Drawing.Rectangle(23, 291, 352, 21));
            Add(controller.C18V_S4TextBox, new System.Drawing.Rectangle(23, 312, 352, 21));
            Add(controller.C18V_S5TextBox, new System.Drawing.Rectangle(23, 333, 352, 21));

            // Cast throws if any entry of ControlsList is not an IUiControl; the tab stops follow
            // the order of that list.
            controller.SetTabStops(ControlsList.Cast<IUiControl>().ToList());
        }
    }
}
