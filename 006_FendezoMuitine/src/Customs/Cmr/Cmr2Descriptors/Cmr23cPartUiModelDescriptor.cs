/*
 * Positions CMR text boxes over the CmrPart23c background image in two columns: a 246-pixel column
 * at x 1 and a 500-pixel column at x 254. Rectangles are relative to the part's origin, every box
 * is 21 pixels high, and rows step by 21.
 */
using System.Drawing;
using System.Net.Mail;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr23cPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr23cPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart23c;
            // The left column holds four C13 title and address lines from y 14. After a 14-pixel
            // gap, the C17 block follows from y 112 to y 196: two P lines, two A lines and the
            // C17S box.
            this.Add(controller.C13Controls.Title1TextBox, new Rectangle(1, 14, 246, 21));
            this.Add(controller.C13Controls.Title2TextBox, new Rectangle(1, 35, 246, 21));
            this.Add(controller.C13Controls.Address1PlainTextBox, new Rectangle(1, 56, 246, 21));
            this.Add(controller.C13Controls.Address2PlainTextBox, new Rectangle(1, 77, 246, 21));
            this.Add(controller.C17P1TextBox, new Rectangle(1, 112, 246, 21));
            this.Add(controller.C17P2TextBox, new Rectangle(1, 133, 246, 21));
            this.Add(controller.C17A1TextBox, new Rectangle(1, 154, 246, 21));
            this.Add(controller.C17A2TextBox, new Rectangle(1, 175, 246, 21));
            this.Add(controller.C17STextBox, new Rectangle(1, 196, 246, 21));
            // The right column holds eight C05P_D lines from y 14 to y 161, level with the left
            // column's upper rows.
            this.Add(controller.C05P_D1TextBox, new Rectangle(254, 14, 500, 21));
            this.Add(controller.C05P_D2TextBox, new Rectangle(254, 35, 500, 21));
            this.Add(controller.C05P_D3TextBox, new Rectangle(254, 56, 500, 21));
            this.Add(controller.C05P_D4TextBox, new Rectangle(254, 77, 500, 21));
            this.Add(controller.C05P_D5TextBox, new Rectangle(254, 98, 500, 21));
            this.Add(controller.C05P_D6TextBox, new Rectangle(254, 119, 500, 21));
            this.Add(controller.C05P_D7TextBox, new Rectangle(254, 140, 500, 21));
            this.Add(controller.C05P_D8TextBox, new Rectangle(254, 161, 500, 21));
        }
    }
}
