/*
 * Builds a query view over arch_02 rows; the second constructor lets it sit inside a parent query
 * under a prefix, caption and join expression.
 */
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The goods of archived declarations.
    /// </summary>
    public class Arch_02Query : QueryViewTemplate<arch_02>
    {
        public Arch_02Query() : base()
        {
        }

        public Arch_02Query(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }
    }
}
