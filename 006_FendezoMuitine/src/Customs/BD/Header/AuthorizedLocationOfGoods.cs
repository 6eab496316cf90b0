/*
 * A header list item with no fields of its own; both constructors leave all setup to
 * BDHeaderListItem.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class AuthorizedLocationOfGoods : BDHeaderListItem
    {
        public AuthorizedLocationOfGoods()
        {
        }

        public AuthorizedLocationOfGoods(IDocument parent) : base(parent)
        {
        }
    }
}
