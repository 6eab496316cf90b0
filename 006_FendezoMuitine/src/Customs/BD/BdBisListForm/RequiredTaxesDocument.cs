using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class RequiredTaxesDocument : BDGoodListItem
    {
        public RequiredTaxesDocument()
        {
        }

        public RequiredTaxesDocument(IDocument parent) : base(parent)
        {
        }
    }
}
