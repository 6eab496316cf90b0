using System.Collections.Generic;
using System.Linq;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A list of rows of one table.
    /// </summary>
    public class OrmEntity<T> : List<T>, IOrmDataRowCollection<T> where T : OrmEntityRowCore, new()
    {
        public OrmEntity()
        {
        }

        public OrmEntity(IEnumerable<T> rows) : base(rows)
        {
        }

        private List<T> loadedRows = new List<T>();

        /// <summary>
        /// The environment the list was read in; its new rows are written there.
        /// </summary>
        public ApplicationEnvironmentCore Environment { get; set; }

        /// <summary>
        /// The list as the views edit it.
        /// </summary>
        public IOrmDataRowCollection<T> View => this;

        /// <summary>
        /// Remembers the rows as read from the table, so Save knows which ones were taken out.
        /// </summary>
        public void MarkLoaded()
        {
            loadedRows = new List<T>(this);
        }

        /// <summary>
        /// Writes the list to its table: rows taken out of the list since it was read are
        /// deleted, the others inserted or updated.
        /// </summary>
        public void Save()
        {
            foreach (var row in loadedRows.Where(item => !Contains(item) && !item.IsNew))
            {
                row.IsDeleted = true;
                row.UpdateDatabase();
            }
            foreach (var row in this)
            {
                row.EnvironmentCore = row.EnvironmentCore ?? Environment;
                row.UpdateDatabase();
            }
            loadedRows = this.Where(item => !item.IsDeleted).ToList();
        }

        public event ListPopulateDelegate ListUpdated;

        public event ItemEditDelegate ItemAdded;

        public event ItemEditDelegate ItemChanged;

        public event ItemEditDelegate ItemRemoved;

        public event ListPopulateDelegate ListCleared;

        public void OnInfoChange(object sender)
        {
            ItemChanged?.Invoke(IndexOf(sender as T), sender);
        }

        public void FillFrom(IOrmActionCollection source)
        {
            Clear();
            ListCleared?.Invoke();
            if (source != null)
                AddRange(source.OfType<T>());
            ListUpdated?.Invoke();
        }

        public string GetSpecifiedPath() => "";

        public void Move(int index, object item)
        {
            var row = (T)item;
            int oldIndex = IndexOf(row);
            if (oldIndex >= 0)
            {
                RemoveAt(oldIndex);
                ItemRemoved?.Invoke(oldIndex, row);
            }
            Insert(index, row);
            ItemAdded?.Invoke(index, row);
        }

        public IOrmActionCollection GetFilteredData(OrmDataFilter filter) =>
            new OrmEntity<T>(this.Where(item => filter == null || filter.IsMatch(item)));

        /// <summary>
        /// Adds a new row (not yet in the table) that belongs to the same environment as the list.
        /// </summary>
        public object CreateAndAddNewRecord()
        {
            var row = new T { EnvironmentCore = this.FirstOrDefault()?.EnvironmentCore ?? Environment };
            Add(row);
            ItemAdded?.Invoke(Count - 1, row);
            return row;
        }
    }
}
