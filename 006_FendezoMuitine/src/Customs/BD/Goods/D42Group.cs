/*
 * A goods sub-group holding two decimal items, D42 and D42_PPP.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D42Group : BdGoodGroup
    {
        public D42Group()
        {
            D42 = new DocumentItem<decimal>(this, nameof(D42));
            D42_PPP = new DocumentItem<decimal>(this, nameof(D42_PPP));
        }

        public D42Group(IDocument parent) : base(parent)
        {
            D42 = new DocumentItem<decimal>(this, nameof(D42));
            D42_PPP = new DocumentItem<decimal>(this, nameof(D42_PPP));
        }

        public DocumentItem<decimal> D42 { get; }

        public DocumentItem<decimal> D42_PPP { get; }
    }
}
