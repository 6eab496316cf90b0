using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class PackagingGroup : HxDocumentListItem
    {
        public PackagingGroup()
        {
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
        }

        public PackagingGroup(IDocument parent) : base(parent)
        {
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
        }

        public DocumentItem<int> numberOfPackages { get; }
    }
}
