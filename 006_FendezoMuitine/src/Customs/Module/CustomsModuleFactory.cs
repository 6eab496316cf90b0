namespace Fendezo.Muitine.Customs.Module
{
    using System.Collections.Generic;
    using System.Linq;
    using Fendezo.Muitine.Core.Document;

    public partial class CustomsModuleFactory
    {
        /// <summary>
        /// The documents of the package in the active document window; none without one.
        /// </summary>
        public IEnumerable<PackageManagerUiDispacherItem> GetCollectionDocuments()
        {
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            return form?.UiDispatcher?.Documents?.ToList() ?? new List<PackageManagerUiDispacherItem>();
        }
    }
}
