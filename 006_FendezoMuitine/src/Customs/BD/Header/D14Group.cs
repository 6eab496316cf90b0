using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D14Group : CompanyData
    {
        public D14Group()
        {
            IsDeclarant = new DocumentItem<bool>(this, nameof(IsDeclarant));
        }

        public D14Group(IDocument parent) : base(parent)
        {
            IsDeclarant = new DocumentItem<bool>(this, nameof(IsDeclarant));
        }

        public DocumentItem<bool> IsDeclarant { get; }
    }
}
