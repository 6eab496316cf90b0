using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods.D44
{
    public class D44Attachment : BDTemporaryListItem
    {
        public D44Attachment()
        {
            FileName = new DocumentItem<string>(this, nameof(FileName));
        }

        public D44Attachment(IDocument parent) : base(parent)
        {
            FileName = new DocumentItem<string>(this, nameof(FileName));
        }

        public bool IsFileAttached { get; set; }

        public DocumentItem<string> FileName { get; }
    }
}
