using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// A row of a declaration: the declaration itself or one of its parts.
    /// </summary>
    public class BDDocumentBase : OrmEntityRow
    {
        /// <summary>
        /// The declaration the row belongs to: the first BDDocument up the parent chain.
        /// </summary>
        public virtual BDDocument Bd
        {
            get
            {
                var node = this as IDocument;
                while (node != null)
                {
                    if (node is BDDocument bd)
                        return bd;
                    node = node.Parent;
                }
                return null;
            }
        }
    }
}
