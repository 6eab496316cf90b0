using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentListItem : DocumentGroup
    {
        public HxDocumentListItem()
        {
        }

        public HxDocumentListItem(IDocument parent) : base(parent)
        {
        }
    }
}
