using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.Customs.APS
{
    /// <summary>
    /// The package manager's item of an IMDAS declaration (export declaration, exported VAT).
    /// </summary>
    public class HxPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        public HxPackageManagerUiDispatcherItem()
        {
        }

        public HxPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        /// <summary>
        /// The declaration's kind and its MRN (or LRN while it has none).
        /// </summary>
        public override string Caption
        {
            get
            {
                var hx = DataSource as HxDocument;
                if (hx == null)
                    return EditArgs?.DocumentKind.ToString() ?? "";
                return $"{hx.DocumentKind} - {hx.RegistrationNumber}";
            }
        }

        public override void DefineDocumentForms()
        {
            AddDocumentForm(new IMdas.HxDocumentUiModelForm(this));
        }
    }
}
