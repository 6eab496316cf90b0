/*
 * A part of a BD document that gives its document as a BDDocument and finds its goods item by
 * walking up its parents.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs
{
    public class BdGoodGroup : DocumentGroup
    {
        public BdGoodGroup()
        {
        }

        public BdGoodGroup(IDocument parent) : base(parent)
        {
        }

        /// <summary>
        /// Null when the document is not a BDDocument.
        /// </summary>
        public override BDDocument Bd => Document as BDDocument;

        /// <summary>
        /// The goods item this part belongs to: the first BDGood up the parent chain.
        /// </summary>
        public BDGood Good
        {
            get
            {
                // Starts at the parent, so the search skips this part itself.
                IDocument node = Parent;
                while (node != null)
                {
                    if (node is BDGood good)
                        return good;
                    node = node.Parent;
                }
                // Null when no ancestor is a BDGood.
                return null;
            }
        }
    }
}
