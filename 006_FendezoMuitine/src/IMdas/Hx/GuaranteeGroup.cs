using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class GuaranteeGroup : HxDocumentListItem
    {
        public GuaranteeGroup()
        {
        }

        public GuaranteeGroup(IDocument parent) : base(parent)
        {
        }
    }
}
