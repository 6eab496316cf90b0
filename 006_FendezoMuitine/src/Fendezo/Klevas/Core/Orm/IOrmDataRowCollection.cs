using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A list of rows of one type that tells its views about changes.
    /// </summary>
    public interface IOrmDataRowCollection<T> : IOrmActionCollection, IEnumerable<T> where T : IOrmDataRow
    {
    }
}
