using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class IdentityCrossingBorderListItem : BDHeaderListItem
    {
        public IdentityCrossingBorderListItem()
        {
        }

        public IdentityCrossingBorderListItem(IDocument parent) : base(parent)
        {
        }
    }
}
