/*
 * Print layout for Smgs documents: it defaults to the printer destination and fills the printer
 * panel with two checkboxes choosing which sides to print.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.Smgs.Print
{
    public class SmgsPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public SmgsPrintUiModelDescriptor(PrintUiModelController controller)
            : base(controller) { }

        protected override GridExportType DefaultDestination => GridExportType.Printer;

        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            // Each checkbox is followed by a line break, so the two stack vertically under the
            // printer header.
            descriptor
                .Add(new UiModelGroupSimple())
                .Add(controller.Print1stSideCheckBox)
                .Add(new UiModelNextLine())
                .Add(controller.Print2ndSideCheckBox)
                .Add(new UiModelNextLine());
        }
    }
}
