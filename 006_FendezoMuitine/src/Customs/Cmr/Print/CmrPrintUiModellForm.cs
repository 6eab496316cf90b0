/*
 * Print form for a CmrDocument. The constructor converts the document into print arguments with
 * CmrDocumentPrintArgs.FromCmr and builds the Controller from them through the UI system's
 * factory.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Cmr;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.Cmr.Print
{
    public class CmrPrintUiModellForm : PrintUiModelFormBase
    {
        public CmrPrintUiModellForm(CmrDocument document)
        {
            var args = CmrDocumentPrintArgs.FromCmr(document);
            Controller = GetController(UiSystem.Instance.Factory, args);
        }

    }
}
