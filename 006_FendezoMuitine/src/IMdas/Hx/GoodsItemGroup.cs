using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class GoodsItemGroup : DocumentGroup
    {
        public GoodsItemGroup()
        {
            goodsItemNumber = new DocumentItem<string>(this, nameof(goodsItemNumber));
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            netMass = new DocumentItem<decimal>(this, nameof(netMass));
            referenceNumberUCR = new DocumentItem<string>(this, nameof(referenceNumberUCR));
            supplementaryUnits = new DocumentItem<decimal>(this, nameof(supplementaryUnits));
        }

        public GoodsItemGroup(IDocument parent) : base(parent)
        {
            goodsItemNumber = new DocumentItem<string>(this, nameof(goodsItemNumber));
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            netMass = new DocumentItem<decimal>(this, nameof(netMass));
            referenceNumberUCR = new DocumentItem<string>(this, nameof(referenceNumberUCR));
            supplementaryUnits = new DocumentItem<decimal>(this, nameof(supplementaryUnits));
        }

        public DocumentItem<string> goodsItemNumber { get; }

        public DocumentItem<decimal> grossMass { get; }

        public DocumentItem<decimal> netMass { get; }

        public DocumentItem<string> referenceNumberUCR { get; }

        public DocumentItem<decimal> supplementaryUnits { get; }
    }
}
