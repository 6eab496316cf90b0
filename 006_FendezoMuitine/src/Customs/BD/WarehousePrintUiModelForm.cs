using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Print;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Print dialog of a warehouse consignment (storage or release head).
    /// </summary>
    public class WarehousePrintUiModelForm : PrintUiModelFormBase
    {
        public WarehousePrintUiModelForm(MsHead head, bool isListPrint)
        {
            this.isListPrint = isListPrint;
            Controller = GetController(Klevas.Core.Application.UiSystem.Instance.Factory, new DocumentPrintArgsBase { SourceDocument = head });
        }

        /// <summary>
        /// The print was asked for from a list rather than from the open document.
        /// </summary>
        private readonly bool isListPrint;
    }
}
