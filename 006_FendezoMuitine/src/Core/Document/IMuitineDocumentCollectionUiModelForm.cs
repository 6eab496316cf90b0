/*
 * Contract for a form that shows document forms, reports its active MuitineDocument and is told
 * when logic validation finishes.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Query;

namespace Fendezo.Muitine.Core.Document
{
    public interface IMuitineDocumentCollectionUiModelForm
    {
        void ShowDocumentForm(IUiForm form);
        MuitineDocument GetActiveDataSource();

        void PerformLogicValidateFinished(MuitineDocument document);
    }
}
