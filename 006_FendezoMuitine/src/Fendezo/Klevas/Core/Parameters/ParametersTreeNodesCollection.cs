/*
 * Adapts a parameters tree's top-level nodes to the list interface that tree views use. The nodes
 * are copied from the tree once. Later calls only reorder, refill or filter that copy and raise
 * the whole-list or item events for it. Requests to add new records are refused.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// The top nodes of a parameters tree as the list a tree list shows. The tree is fixed: nothing
    /// is added or removed from the list.
    /// </summary>
    public class ParametersTreeNodesCollection : Collection<ITreeNode>, IOrmActionCollection
    {
        /// <summary>
        /// Used by GetFilteredData to start an empty collection to fill.
        /// </summary>
        private ParametersTreeNodesCollection()
        {
        }

        public ParametersTreeNodesCollection(ParametersModuleTree tree)
        {
            foreach (var node in tree.TreeNodes) Add(node);
        }

        public event ListPopulateDelegate ListUpdated;

        public event ItemEditDelegate ItemAdded;

        public event ItemEditDelegate ItemChanged;

        public event ItemEditDelegate ItemRemoved;

        public event ListPopulateDelegate ListCleared;

        public void OnInfoChange(object sender)
        {
            // Only a sender found in the list raises ItemChanged, with its index; any other sender
            // is ignored.
            var index = IndexOf(sender as ITreeNode);
            if (index >= 0) ItemChanged?.Invoke(index, sender);
        }

        public void FillFrom(IOrmActionCollection source)
        {
            Clear();
            // Only the source's ITreeNode items are taken, and the refill raises a single
            // ListUpdated rather than one ItemAdded per node.
            foreach (var node in source.OfType<ITreeNode>()) Add(node);
            ListUpdated?.Invoke();
        }

        public string GetSpecifiedPath()
        {
            return "";
        }

        public void Move(int index, object item)
        {
            var node = (ITreeNode)item;
            // The index counts positions after removal: for [a, b, c], Move(2, a) gives [b, c, a].
            Remove(node);
            Insert(index, node);
            ListUpdated?.Invoke();
        }

        public IOrmActionCollection GetFilteredData(OrmDataFilter filter)
        {
            var result = new ParametersTreeNodesCollection();
            // A null filter or null predicate keeps every node; the result is a new collection
            // with no event handlers attached.
            foreach (var node in this.Where(item => filter?.Predicate == null || filter.Predicate(item))) result.Add(node);
            return result;
        }

        public object CreateAndAddNewRecord()
        {
            throw new NotSupportedException("The parameters tree gets no new nodes.");
        }
    }
}
