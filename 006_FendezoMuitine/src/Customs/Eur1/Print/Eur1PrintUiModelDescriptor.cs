/*
 * Print dialog descriptor for Eur1 documents that sends output to the printer by default. It adds
 * a group to the printer-detail area holding the first-side and second-side check boxes.
 */
namespace Fendezo.Muitine.Customs.Eur1.Print
{
    using Fendezo.Muitine.Customs.Print;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Core.Document;

    public class Eur1PrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public Eur1PrintUiModelDescriptor(PrintUiModelController controller) : base(controller)
        {
        }

        protected override GridExportType DefaultDestination => GridExportType.Printer;

        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            // Each check box is followed by a UiModelNextLine, so the two boxes appear on separate
            // rows inside the group.
            descriptor
                .Add(new UiModelGroupSimple(), false)
                .Add(controller.Print1stSideCheckBox, false)
                .Add(new UiModelNextLine(), false)
                .Add(controller.Print2ndSideCheckBox, false)
                .Add(new UiModelNextLine(), false)
                ;
        }

    }
}
