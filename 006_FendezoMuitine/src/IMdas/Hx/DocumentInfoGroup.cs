using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class DocumentInfoGroup : HxDocumentListItem
    {
        public DocumentInfoGroup()
        {
            documentLineItemNumber = new DocumentItem<int>(this, nameof(documentLineItemNumber));
        }

        public DocumentInfoGroup(IDocument parent) : base(parent)
        {
            documentLineItemNumber = new DocumentItem<int>(this, nameof(documentLineItemNumber));
        }

        public DocumentItem<int> documentLineItemNumber { get; }
    }
}
