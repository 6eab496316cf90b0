using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class RequestedDocumentGroup : HxDocumentListItem
    {
        public RequestedDocumentGroup()
        {
        }

        public RequestedDocumentGroup(IDocument parent) : base(parent)
        {
        }
    }
}
