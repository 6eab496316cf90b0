using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class PreviousDocument : BDGoodListItem
    {
        public PreviousDocument()
        {
            D40PRKNR = new DocumentItem<string>(this, nameof(D40PRKNR));
            D40PRKNRS = new DocumentItem<string>(this, nameof(D40PRKNRS));
            INUMER = new DocumentItem<string>(this, nameof(INUMER));
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
            quantity = new DocumentItem<decimal>(this, nameof(quantity));
        }

        public PreviousDocument(IDocument parent) : base(parent)
        {
            D40PRKNR = new DocumentItem<string>(this, nameof(D40PRKNR));
            D40PRKNRS = new DocumentItem<string>(this, nameof(D40PRKNRS));
            INUMER = new DocumentItem<string>(this, nameof(INUMER));
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
            quantity = new DocumentItem<decimal>(this, nameof(quantity));
        }

        public DocumentItem<string> D40PRKNR { get; }

        public DocumentItem<string> D40PRKNRS { get; }

        public DocumentItem<string> INUMER { get; }

        public DocumentItem<int> numberOfPackages { get; }

        public DocumentItem<decimal> quantity { get; }
    }
}
