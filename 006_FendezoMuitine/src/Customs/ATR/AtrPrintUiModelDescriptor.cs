/*
 * Lays out the print options for ATR documents. Output goes to PRN by default, and the printer
 * detail section adds a simple group holding the first-side checkbox, followed by a line break.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.ATR
{

    public class AtrPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public AtrPrintUiModelDescriptor(PrintUiModelController controller) : base(controller) { }

        protected override GridExportType DefaultDestination => GridExportType.PRN;


        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            descriptor
                .Add(new UiModelGroupSimple(), false)

                .Add(controller.Print1stSideCheckBox, false)

                .Add(new UiModelNextLine(), false);
        }
    }
}
