/*
 * Chooses the join keyword: QuerySqlGeneratorCore writes INNER JOIN for Inner and LEFT JOIN for
 * everything else, including the default 0.
 */
namespace Fendezo.Klevas.Core.Query
{
    public enum QueryJoinType
    {
        Left = 0,
        Inner
    }
}
