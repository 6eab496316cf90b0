using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AdditionalInformationGroup : HxDocumentListItem
    {
        public AdditionalInformationGroup()
        {
            text = new DocumentItem<string>(this, nameof(text));
        }

        public AdditionalInformationGroup(IDocument parent) : base(parent)
        {
            text = new DocumentItem<string>(this, nameof(text));
        }

        public DocumentItem<string> text { get; }
    }
}
