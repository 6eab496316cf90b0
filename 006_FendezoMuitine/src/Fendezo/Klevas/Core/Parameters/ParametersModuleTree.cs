/*
 * Models a group node in the parameters tree that is filled lazily. Its children, subgroups and
 * pages alike, are created by the subclass's Populate the first time any member reads the child
 * list, and are kept after that. GetPages collects pages depth first. Check state is read from the
 * children and pushed down to them, and the access type falls back to the root node's when none is
 * set on this node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// A node of the parameters tree: a group of subgroups and pages, filled by Populate the first
    /// time its children are asked for. Its access (user, supervisor, server) comes from the root.
    /// </summary>
    public abstract class ParametersModuleTree : ITreeNode
    {
        private readonly List<ITreeNode> nodes = new List<ITreeNode>();
        private bool isPopulated;
        private bool isExpanded;
        /// <summary>
        /// Null until set; once set, it overrides what the root gives.
        /// </summary>
        private ParameterAccessType? accessType;

        protected ParametersModuleTree(ParametersModuleTree rootNode, string key, string caption)
        {
            RootNode = rootNode;
            Key = key;
            Caption = caption;
        }

        /// <summary>
        /// The node this one belongs to; null for a root.
        /// </summary>
        public ParametersModuleTree RootNode { get; private set; }

        public string Key { get; private set; }

        public string Caption { get; set; }

        public virtual ParameterAccessType AccessType
        {
            // Uses this node's own value first, then the root's (which may itself fall back), then
            // Read when neither has one.
            get { return accessType ?? RootNode?.AccessType ?? ParameterAccessType.Read; }
            set { accessType = value; }
        }

        /// <summary>
        /// Called once per node, on first access to its children; it adds them through Add and
        /// AddPage.
        /// </summary>
        protected abstract void Populate();

        protected void Add(ParametersModuleTree node)
        {
            nodes.Add(node);
        }

        protected void AddPage(ParametersPageDataCore page)
        {
            nodes.Add(page);
        }

        private List<ITreeNode> Nodes
        {
            get
            {
                if (!isPopulated)
                {
                    // The flag is set before Populate runs, so a Populate that reads the children
                    // again does not call itself a second time.
                    isPopulated = true;
                    Populate();
                }
                return nodes;
            }
        }

        /// <summary>
        /// The pages of this node and of all nodes below it.
        /// </summary>
        public IEnumerable<ParametersPageDataCore> GetPages()
        {
            // Depth first in child order: a page is yielded where it stands, and a subgroup's
            // pages are yielded in the subgroup's place.
            foreach (var node in Nodes)
            {
                var page = node as ParametersPageDataCore;
                if (page != null) yield return page;

                var tree = node as ParametersModuleTree;
                if (tree == null) continue;
                foreach (var child in tree.GetPages()) yield return child;
            }
        }

        #region ITreeNode

        public IEnumerable<ITreeNode> TreeNodes => Nodes;

        public bool HasChildNodes => Nodes.Count > 0;

        public bool IsChecked
        {
            // All on an empty group is true, so a group without children counts as checked.
            get { return Nodes.All(item => item.IsChecked); }
            set
            {
                // Setting the value pushes it to every child, which also populates the node if
                // that has not happened yet.
                foreach (var node in Nodes) node.IsChecked = value;
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        public bool IsSelectable => false;

        public bool CanCheck => false;

        public Func<object, bool> CanCheckAction { get; set; }

        public TreeNodesCollection GetChildNodes()
        {
            // Builds a new collection on every call; changes to it do not reach this node's
            // children.
            var collection = new TreeNodesCollection(this);
            foreach (var node in Nodes) collection.Add(node);
            return collection;
        }

        public void ExecuteForEachNode(NodeAction action)
        {
            // Pre-order: the action sees this node before its children. A null action is skipped
            // here, but the children are still walked.
            action?.Invoke(this);
            foreach (var node in Nodes) node.ExecuteForEachNode(action);
        }

        #endregion
    }
}
