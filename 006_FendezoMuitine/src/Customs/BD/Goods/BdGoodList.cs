using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class BdGoodList<T> : DocumentCollection<T>, IDocumentListMember where T : BDGoodListItem, new()
    {
        public BdGoodList()
        {
        }

        public BdGoodList(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// The goods item this list belongs to: the first BDGood up the parent chain.
        /// </summary>
        public BDGood Good
        {
            get
            {
                IDocument node = Parent;
                while (node != null)
                {
                    if (node is BDGood good)
                        return good;
                    node = node.Parent;
                }
                return null;
            }
        }

        public BDDocument Bd => Good?.Bd;

        /// <summary>
        /// Info type written into the rows added to this list.
        /// </summary>
        public string ListInfoType { get; set; }

        /// <summary>
        /// Box number written into the rows added to this list.
        /// </summary>
        public string ListInfoLangel { get; set; }

        /// <summary>
        /// The number (D321) of the goods item the list belongs to.
        /// </summary>
        public int ListInfoItemId => Good?.D321.Value ?? 0;
    }
}
