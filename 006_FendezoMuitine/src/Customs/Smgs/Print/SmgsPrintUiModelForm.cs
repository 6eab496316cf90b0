/*
 * Form whose print controller is built from the application UI factory and the given print
 * arguments.
 */
using Fendezo.Muitine.Customs.Print;
using Fendezo.Muitine.Customs.Smgs;

namespace Fendezo.Muitine.Customs.Smgs.Print
{
    public class SmgsPrintUiModelForm : PrintUiModelFormBase
    {
        public SmgsPrintUiModelForm(SmgsDocument document, SmgsDocumentPrintArgs args)
        {
            Controller = GetController(Klevas.Core.Application.UiSystem.Instance.Factory, args);
        }
    }
}
