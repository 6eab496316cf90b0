/*
 * Groups four items of a goods entry: the text items V11AKIE and V11AVK and the decimal items
 * V11AKU and V11BL, each owned by this group and named after its property.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V11Group : BdGoodGroup
    {
        public V11Group()
        {
            V11AKIE = new DocumentItem<string>(this, nameof(V11AKIE));
            V11AKU = new DocumentItem<decimal>(this, nameof(V11AKU));
            V11AVK = new DocumentItem<string>(this, nameof(V11AVK));
            V11BL = new DocumentItem<decimal>(this, nameof(V11BL));
        }

        /// <summary>
        /// Creates the same items as the parameterless constructor, which it does not call, so a
        /// new item must go in both.
        /// </summary>
        public V11Group(IDocument parent) : base(parent)
        {
            V11AKIE = new DocumentItem<string>(this, nameof(V11AKIE));
            V11AKU = new DocumentItem<decimal>(this, nameof(V11AKU));
            V11AVK = new DocumentItem<string>(this, nameof(V11AVK));
            V11BL = new DocumentItem<decimal>(this, nameof(V11BL));
        }

        public DocumentItem<string> V11AKIE { get; }

        public DocumentItem<decimal> V11AKU { get; }

        public DocumentItem<string> V11AVK { get; }

        public DocumentItem<decimal> V11BL { get; }
    }
}
