using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class TransportDocumentInfoGroup : DocumentInfoGroup
    {
        public TransportDocumentInfoGroup()
        {
        }

        public TransportDocumentInfoGroup(IDocument parent) : base(parent)
        {
        }
    }
}
