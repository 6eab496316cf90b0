/*
 * Sort direction. Asc and Ca share value 0 with Ascending, and Desc and Down share value 1 with
 * Descending, so aliases compare equal to the main names.
 */
namespace Fendezo.Klevas.Core.Query
{
    public enum QuerySortType
    {
        Ascending = 0,
        Descending = 1,
        Asc = Ascending,
        Desc = Descending,
        Down = Descending,
        Ca = Ascending
    }
}
