using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class DocumentM : BDGoodListItem
    {
        public DocumentM()
        {
        }

        public DocumentM(IDocument parent) : base(parent)
        {
        }
    }
}
