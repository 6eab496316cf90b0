using System;
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Query
{
    public class ColumnItemsCollection : List<ColumnItem>
    {
        /// <summary>
        /// Takes out the column of the field with the key; false when there is none.
        /// </summary>
        public bool Remove(string key) =>
            RemoveAll(item => string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase)) > 0;
    }
}
