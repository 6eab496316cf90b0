using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AttachmentGroup : HxDocumentListItem
    {
        public AttachmentGroup()
        {
            name = new DocumentItem<string>(this, nameof(name));
        }

        public AttachmentGroup(IDocument parent) : base(parent)
        {
            name = new DocumentItem<string>(this, nameof(name));
        }

        public bool IsFileAttached { get; set; }

        public DocumentItem<string> name { get; }
    }
}
