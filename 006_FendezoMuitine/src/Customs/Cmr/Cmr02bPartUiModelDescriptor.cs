/*
 * Lays out the totals strip and the C13 block that follow the goods grid. The background bitmap
 * depends on the document type. The top row carries the C09 totals, a blue caption and the C11BR
 * and C12T sums, and the C13 name, address and P_V lines sit below it. Only the C13 boxes are
 * passed to the controller as tab stops, in the listed order.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Drawing;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr02bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr02bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Package and ExciseContract documents get the alternate bitmap, and every other
            // CmrType falls back to CmrPart02b. Header is read without null checks, so it must be
            // set before layout.
            if (controller.DataSource.Header.CmrType == CmrDocumentType.Package || controller.DataSource.Header.CmrType == CmrDocumentType.ExciseContract)
                BackgroundImage = BitmapResources.CmrPart02b2;
            else
                BackgroundImage = BitmapResources.CmrPart02b;

            // 09 laukai totalai
            Add(controller.C09AKLTextBox, new System.Drawing.Rectangle(34, 0, 60, 21));
            Add(controller.C09ASKTextBox, new System.Drawing.Rectangle(141, 0, 60, 21));
            Add(controller.C09ARATextBox, new System.Drawing.Rectangle(236, 0, 60, 21));
            Add(controller.C09ASUTTextBox, new System.Drawing.Rectangle(373, 0, 60, 21));

            // Total
            Add(GetCaptionLabel(), new System.Drawing.Rectangle(480, 0, 95, 21));
            Add(controller.C11BRSumTextBox, new System.Drawing.Rectangle(576, 0, 95, 21));
            Add(controller.C12TSumTextBox, new System.Drawing.Rectangle(672, 0, 97, 21));

            Add(controller.C13Controls.Title1TextBox, new Rectangle(34, 34, 352, 21));
            Add(controller.C13Controls.Title2TextBox, new Rectangle(34, 55, 352, 21));

            Add(controller.C13Controls.Address1PlainTextBox, new Rectangle(34, 76, 352, 21));
            Add(controller.C13Controls.Address2PlainTextBox, new Rectangle(34, 97, 352, 21));

            // This line starts further right but ends at the same edge as the rows above: 129 +
            // 257 = 386 = 34 + 352.
            Add(controller.C13P_V0TextBox, new Rectangle(129, 118, 257, 21));
            Add(controller.C13P_V1TextBox, new Rectangle(34, 139, 352, 21));
            Add(controller.C13P_V2TextBox, new Rectangle(34, 160, 352, 21));

            // The C09 totals, the caption and the two sums are not in this list; only the seven
            // C13 boxes are passed.
            controller.SetTabStops(new List<IUiControl>() {
                controller.C13Controls.Title1TextBox,
                controller.C13Controls.Title2TextBox,
                controller.C13Controls.Address1PlainTextBox,
                controller.C13Controls.Address2PlainTextBox,
                controller.C13P_V0TextBox,
                controller.C13P_V1TextBox,
                controller.C13P_V2TextBox });
        }

        /// <summary>
        /// Wraps GetDocumentCaption with the Lang string for "Viso" and sets its text colour to
        /// blue before returning it for placement.
        /// </summary>
        private IUiControl GetCaptionLabel()
        {
            var control = controller.GetDocumentCaption(Lang.GetString("Viso"));
            control.ForeColor = Color.Blue;
            return control;
        }
    }
}
