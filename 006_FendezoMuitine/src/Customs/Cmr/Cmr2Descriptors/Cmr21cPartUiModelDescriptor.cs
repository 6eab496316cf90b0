/*
 * Lays out three wide C00_11–C00_13 rows on the left and a right-hand column holding the CMR
 * number box, a label and the C00_1–C00_3 rows. The header's CmrType decides whether a QR caption
 * and a QR code box are added. It also decides how high the number box and label sit. The check
 * runs once, while components are initialized.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Drawing;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr21cPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr21cPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();


            BackgroundImage = BitmapResources.CmrPart21c;

            Add(controller.C00_11TextBox, new Rectangle(22, 53, 550, 21));
            Add(controller.C00_12TextBox, new Rectangle(22, 74, 550, 21));
            Add(controller.C00_13TextBox, new Rectangle(22, 95, 550, 21));
         
            // If DataSource or Header is null, the ?. chain yields null and ?? false picks the
            // layout without the QR field.
            if (controller.DataSource?.Header?.CmrType.IsWithQRcode() ?? false)
            {
                // With QR, the number box moves from y=18 up to y=7 and the label from 39 to 28,
                // so the number box shares the top row with the QR caption and QR box.
                Add(controller.CmrNrTextBox, new Rectangle(612, 7, 158, 21));
                Add(controller.CmrLabel1Box, new Rectangle(612, 28, 158, 13));

                // The caption gets the localized "QR" text and 11, and is given a slot only 10
                // pixels wide at x=765. The QR box follows at x=795.
                Add(controller.GetDocumentCaption(Klevas.Lang.GetString("QR"), 11), new Rectangle(765, 7, 10, 21));
                Add(controller.QrCodeTextBox, new Rectangle(795, 7, 90, 21));
            }
            else
            {
                Add(controller.CmrNrTextBox, new Rectangle(612, 18, 158, 21));
                Add(controller.CmrLabel1Box, new Rectangle(612, 39, 158, 13));
            
            }
            // These rows are the same in both branches. They start at y=53, just below the label,
            // which ends at 52 in the non-QR layout (39+13).
            Add(controller.C00_1TextBox, new Rectangle(612, 53, 158, 21));
            Add(controller.C00_2TextBox, new Rectangle(612, 74, 158, 21));
            Add(controller.C00_3TextBox, new Rectangle(612, 95, 158, 21));


        }
    }
}
