/*
 * Print setup for air waybills that sends output to the printer by default.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.AirWay.Print
{
    public class AirPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public AirPrintUiModelDescriptor(PrintUiModelController controller) : base(controller)
        {
        }
        protected override GridExportType DefaultDestination => GridExportType.Printer;

        /// <summary>
        /// Empty and does not call base, so no printer detail is added.
        /// </summary>
        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> printerDescriptor)
        {
        }
    }
}
