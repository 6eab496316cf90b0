/*
 * Tree node that holds an ordered list of child nodes and the control that displays it. AddNode
 * and ClearNodes raise NodesCountChanged. Suspend and Resume batch changes: while suspended no
 * event fires, and Resume then fires once.
 */
using System.Collections.Generic;
using System.Windows.Forms;


using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree.Nodes {
    public class NodeBase {
        internal event DelegateEnum.DelegateNodesCountChanged NodesCountChanged;

        public void Suspend() {
            callNodesCountChanged = false;
        }
        /// <summary>
        /// Resume raises the event once whenever a handler is attached, even if nothing changed
        /// while suspended.
        /// </summary>
        public void Resume() {
            callNodesCountChanged = true;
            CallNodesCountChanged();
        }
        
        private bool callNodesCountChanged = true;
        protected void CallNodesCountChanged() {
            if (callNodesCountChanged && NodesCountChanged != null) {
                NodesCountChanged();
            }
        }

        protected List<NodeBase> nodes = new List<NodeBase>();
        /// <summary>
        /// Returns the live list; changes made directly through it raise no NodesCountChanged.
        /// </summary>
        internal List<NodeBase> Nodes {
            get { return nodes; }
        }

        internal void AddNode(NodeBase node) {
            nodes.Add(node);
            CallNodesCountChanged();
        }

        public void ClearNodes() {
            nodes.Clear();
            CallNodesCountChanged();
        }

        private NodeBaseControl ownerControl;
        internal NodeBaseControl OwnerControl {
            get { return ownerControl; }
            set { ownerControl = value; }
        }
    }
}
