using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class TaxBaseInfoGroup : HxDocumentListItem
    {
        public TaxBaseInfoGroup()
        {
        }

        public TaxBaseInfoGroup(IDocument parent) : base(parent)
        {
        }
    }
}
