using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D44Group : BdGoodGroup
    {
        public D44Group()
        {
            D441 = new DocumentItem<string>(this, nameof(D441));
            D442 = new DocumentItem<string>(this, nameof(D442));
            D443 = new DocumentItem<string>(this, nameof(D443));
            D444 = new DocumentItem<string>(this, nameof(D444));
            D445 = new DocumentItem<string>(this, nameof(D445));
            D441PI = new DocumentItem<bool>(this, nameof(D441PI));
            D442PI = new DocumentItem<bool>(this, nameof(D442PI));
            D443PI = new DocumentItem<bool>(this, nameof(D443PI));
            D444PI = new DocumentItem<bool>(this, nameof(D444PI));
            D44PI = new DocumentItem<string>(this, nameof(D44PI));
            D44SPEC = new DocumentItem<string>(this, nameof(D44SPEC));
            D44LLEIDNR = new DocumentItem<int>(this, nameof(D44LLEIDNR));
            DocumentList = new BdGoodList<ProducedDocument>(this, nameof(DocumentList));
            AdditionalInformationList = new DocumentCollection<AdditionalInformation>(this, nameof(AdditionalInformationList));
        }

        public D44Group(IDocument parent) : base(parent)
        {
            D441 = new DocumentItem<string>(this, nameof(D441));
            D442 = new DocumentItem<string>(this, nameof(D442));
            D443 = new DocumentItem<string>(this, nameof(D443));
            D444 = new DocumentItem<string>(this, nameof(D444));
            D445 = new DocumentItem<string>(this, nameof(D445));
            D441PI = new DocumentItem<bool>(this, nameof(D441PI));
            D442PI = new DocumentItem<bool>(this, nameof(D442PI));
            D443PI = new DocumentItem<bool>(this, nameof(D443PI));
            D444PI = new DocumentItem<bool>(this, nameof(D444PI));
            D44PI = new DocumentItem<string>(this, nameof(D44PI));
            D44SPEC = new DocumentItem<string>(this, nameof(D44SPEC));
            D44LLEIDNR = new DocumentItem<int>(this, nameof(D44LLEIDNR));
            DocumentList = new BdGoodList<ProducedDocument>(this, nameof(DocumentList));
            AdditionalInformationList = new DocumentCollection<AdditionalInformation>(this, nameof(AdditionalInformationList));
        }

        public DocumentItem<string> D441 { get; }

        public DocumentItem<string> D442 { get; }

        public DocumentItem<string> D443 { get; }

        public DocumentItem<string> D444 { get; }

        public DocumentItem<string> D445 { get; }

        public DocumentItem<bool> D441PI { get; }

        public DocumentItem<bool> D442PI { get; }

        public DocumentItem<bool> D443PI { get; }

        public DocumentItem<bool> D444PI { get; }

        public DocumentItem<string> D44PI { get; }

        public DocumentItem<string> D44SPEC { get; }

        public DocumentItem<int> D44LLEIDNR { get; }

        public BdGoodList<ProducedDocument> DocumentList { get; }

        public DocumentCollection<AdditionalInformation> AdditionalInformationList { get; }
    }
}
