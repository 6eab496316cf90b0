/*
 * Print form for ATR documents. Its constructor builds the controller from the application-wide
 * factory and the supplied print arguments.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.Print;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Core.Document;


namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrPrintUiModelForm : PrintUiModelFormBase
    {
        public AtrPrintUiModelForm(AtrDocument document,AtrDocumentPrintArgs args)
        {
            Controller = GetController(UiSystem.Instance.Factory, args);
        }
    }
}
