/*
 * Abstract query-view base for DTAR tables; both constructors only forward to QueryViewTemplate.
 */
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Dtar
{
    public abstract class DtarTableQuery<T> : QueryViewTemplate<T>
        where T : DtarTable, new()

    {
        public DtarTableQuery() : base()
        {

        }

        public DtarTableQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }
    }
}
