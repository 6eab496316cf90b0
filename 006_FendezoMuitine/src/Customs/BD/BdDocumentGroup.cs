using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD
{
    public class BdDocumentGroup : DocumentGroup
    {
        public BdDocumentGroup()
        {
        }

        public BdDocumentGroup(IDocument parent) : base(parent)
        {
        }
    }
}
