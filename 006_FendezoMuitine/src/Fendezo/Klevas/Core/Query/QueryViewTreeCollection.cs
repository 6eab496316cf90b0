using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A group of the field tree: fields and further groups under one caption.
    /// </summary>
    public class QueryViewTreeCollection : Collection<IQueryViewTreeCollectionItem>, IQueryViewTreeCollectionItem
    {
        public QueryViewTreeCollection(string key, string caption)
        {
            Key = key;
            Caption = caption;
        }

        public string Key { get; }

        public string Caption { get; set; }

        public IQueryViewTreeCollectionItem this[string key] =>
            this.FirstOrDefault(item => string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Puts the entry with the key at the index of this group.
        /// </summary>
        public void Move(int index, string key)
        {
            var item = this[key];
            if (item == null) return;
            Remove(item);
            Insert(Math.Min(Math.Max(index, 0), Count), item);
        }

        /// <summary>
        /// The group that holds the item, looking through the whole tree; null when it is not in it.
        /// </summary>
        public QueryViewTreeCollection FindParent(IQueryViewTreeCollectionItem item)
        {
            if (Contains(item)) return this;
            foreach (var child in this.OfType<QueryViewTreeCollection>())
            {
                var parent = child.FindParent(item);
                if (parent != null) return parent;
            }
            return null;
        }
    }
}
