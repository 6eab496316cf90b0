/*
 * Positions the CX0D, CmrNr and CmrLabel1 boxes over the CmrPart11c background. It adds a QR
 * caption and a QR box only for CMR types whose IsWithQRcode returns true.
 */
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr11cPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr11cPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart11c;
            this.Add(controller.CX0DTextBox, new Rectangle(12, 17, 81, 21));
            this.Add(controller.CmrNrTextBox, new Rectangle(205, 17, 170, 21));
            this.Add(controller.CmrLabel1Box, new Rectangle(205, 38, 170, 13));
            // The == true comparison treats a null controller, data source, header or result as
            // false, and in that case the QR controls are skipped.
            if (controller?.DataSource?.Header?.CmrType.IsWithQRcode() == true)
            {
                this.Add(controller.GetDocumentCaption(Lang.GetString("QR"), 11, 0), new Rectangle(370, 17, 10, 21));
                this.Add(controller.QrCodeTextBox, new Rectangle(400, 17, 90, 21));
            }
        }
    }
}
