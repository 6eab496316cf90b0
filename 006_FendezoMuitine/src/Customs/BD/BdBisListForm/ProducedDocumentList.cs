using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// The produced (box 44) documents of a goods item.
    /// </summary>
    public class ProducedDocumentList : BdGoodList<ProducedDocument>
    {
        public ProducedDocumentList()
        {
        }

        public ProducedDocumentList(IDocument parent, string name) : base(parent, name)
        {
        }
    }
}
