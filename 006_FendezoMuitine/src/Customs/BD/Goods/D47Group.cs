/*
 * Holds a goods item's three decimal items, D47S, D47S2 and D47SB, and the text item
 * PaymentMethod, each a DocumentItem owned by this group and named after its property.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D47Group : BdGoodGroup
    {
        public D47Group()
        {
            D47S = new DocumentItem<decimal>(this, nameof(D47S));
            D47S2 = new DocumentItem<decimal>(this, nameof(D47S2));
            D47SB = new DocumentItem<decimal>(this, nameof(D47SB));
            PaymentMethod = new DocumentItem<string>(this, nameof(PaymentMethod));
        }

        /// <summary>
        /// Both constructors create the same four items, and neither calls the other, so an item
        /// added to one constructor has to be added to the other as well.
        /// </summary>
        public D47Group(IDocument parent) : base(parent)
        {
            D47S = new DocumentItem<decimal>(this, nameof(D47S));
            D47S2 = new DocumentItem<decimal>(this, nameof(D47S2));
            D47SB = new DocumentItem<decimal>(this, nameof(D47SB));
            PaymentMethod = new DocumentItem<string>(this, nameof(PaymentMethod));
        }

        public DocumentItem<decimal> D47S { get; }

        public DocumentItem<decimal> D47S2 { get; }

        public DocumentItem<decimal> D47SB { get; }

        public DocumentItem<string> PaymentMethod { get; }
    }
}
