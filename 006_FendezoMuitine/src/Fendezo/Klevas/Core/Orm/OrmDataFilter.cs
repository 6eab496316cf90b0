using System;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A filter on the rows of a collection held in memory.
    /// </summary>
    public class OrmDataFilter
    {
        public OrmDataFilter(Func<object, bool> predicate)
        {
            Predicate = predicate;
        }

        public Func<object, bool> Predicate { get; }

        public bool IsMatch(object row) => Predicate == null || Predicate(row);
    }
}
