/*
 * Positions CMR text boxes over the CmrPart12b background image, using controls from the shared
 * CmrDocumentUiModelController. All boxes are 600 pixels wide and 21 high.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr12bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr12bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart12b;

            this.Add(controller.C17P1TextBox, new Rectangle(114, 0, 600, 21));
            this.Add(controller.C17P2TextBox, new Rectangle(114, 21, 600, 21));

            // The C13 block starts at y 43, one pixel below the end of the C17P pair at 42, and
            // then steps by 21.
            this.Add(controller.C13Controls.Title1TextBox, new Rectangle(114, 43, 600, 21));
            this.Add(controller.C13Controls.Title2TextBox, new Rectangle(114, 64, 600, 21));
            this.Add(controller.C13Controls.Address1PlainTextBox, new Rectangle(114, 85, 600, 21));
            this.Add(controller.C13Controls.Address2PlainTextBox, new Rectangle(114, 106, 600, 21));

            // The two C18V_S rows move 41 pixels right, to x 155, and keep the 600-pixel width.
            this.Add(controller.C18V_S1TextBox, new Rectangle(155, 128, 600, 21));
            this.Add(controller.C18V_S2TextBox, new Rectangle(155, 149, 600, 21));

        }
    }
}
