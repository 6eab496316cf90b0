/*
 * Lays out the main import dialog: a heading label, the file name field with its preview button,
 * the encoding picker, the show/hide button and, below them, the options container taken from the
 * controller.
 */
using Fendezo.Klevas.Core.Orm;
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BisImportUiModelDescriptor : MuitineDocumentUiModelDescriptor<BisImportUiModelController>
    {
        public BisImportUiModelDescriptor(BisImportUiModelController controller) : base(controller)
        {
        }

        public BisImportUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetLabelControl(Lang.GetString("BisImportFileLabel")), new Rectangle(12, 5, 348, 34));
            // Add returns a chainable result, so the preview button is placed on the same row, to
            // the right of the 318-pixel file field.
            Add(controller.FileInput, new Rectangle(12, 48, 318, 24)).Add(controller.FilePreviewButton, new Rectangle(336, 48, 24, 24));

            Add(controller.GetLabelControl("Koduotė: "), new Rectangle(0, 80, 70, 24)).Add(controller.FileEncodingPicker, new Rectangle(70, 90, 150, 24));

            Add(controller.ShowHideOptionsButton, new Rectangle(12, 120, 144, 24));

            Add(controller.OptionsContainer, new Rectangle(12, 145, 348, 210));
        }
    }
}
