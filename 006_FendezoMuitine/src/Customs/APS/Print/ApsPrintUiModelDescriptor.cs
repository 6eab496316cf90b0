/*
 * Sets up printing for APS documents. The descriptor makes an Excel file the default destination
 * and does not let it change, and it leaves the printer-detail section empty. The form builds
 * print arguments from an ApsDocument and gets its controller from the application UI factory with
 * those arguments.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.APS.Print
{
    public class ApsPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public ApsPrintUiModelDescriptor(PrintUiModelController controller) : base(controller)
        {
        }

        protected override GridExportType DefaultDestination => GridExportType.ExcelFile;
        protected override bool CanChangeDefaultDestination => false;

        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> printerDescriptor)
        {
        }


    }

    public class ApsPrintUiModelForm : PrintUiModelFormBase
    {
        public ApsPrintUiModelForm(ApsDocument document) : base()
        {
            var viewArgs = ApsDocumentPrintArgs.FromPA(document);
            Controller = GetController(UiSystem.Instance.Factory, viewArgs);
        }
    }
}
