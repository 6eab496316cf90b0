/*
 * Lays out the CMR number area: the background bitmap, the number box, an optional QR caption and
 * box, a label under the number, and the blank name.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr01cPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr01cPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.CmrPart01c;

            Add(controller.CmrNrTextBox, new System.Drawing.Rectangle(95, 84, 180, 21));

            // A null DataSource or Header makes this expression null, which is not equal to true,
            // so the QR controls are skipped instead of the call throwing.
            if (controller?.DataSource?.Header?.CmrType.IsWithQRcode() == true)
            {
                // The caption starts at x 275, exactly where the 180-wide number box ends (95 +
                // 180).
                Add(controller.GetDocumentCaption(Fendezo.Klevas.Lang.GetString("QR"), 11), new System.Drawing.Rectangle(275, 84, 10, 21));
                Add(controller.QrCodeTextBox, new System.Drawing.Rectangle(305, 84, 90, 21));
            }

            // Placed at y 105, directly below the 21-high number row that starts at 84.
            Add(controller.CmrLabel1Box, new System.Drawing.Rectangle(95, 105, 130, 13));

            Add(controller.BlankName, new System.Drawing.Point(300, 0));
        }
    }
}
