using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class ProducedDocument : BDGoodListItem
    {
        public ProducedDocument()
        {
        }

        public ProducedDocument(IDocument parent) : base(parent)
        {
        }
    }
}
