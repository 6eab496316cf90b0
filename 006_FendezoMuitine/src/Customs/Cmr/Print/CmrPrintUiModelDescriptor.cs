/*
 * Print dialog descriptor for CMR documents that makes the printer the default export destination.
 * It overrides InitializePrinterDetail with an empty body, so the base version is not called and
 * no printer detail is added here.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.Cmr.Print
{
    public class CmrPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public CmrPrintUiModelDescriptor(PrintUiModelController controller) : base(controller) { }
        protected override GridExportType DefaultDestination => GridExportType.Printer;
        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> printerDescriptor)
        {
        }

    }
}
