/*
 * Node control for one step of the path. It shows the node's text on the left and a select part on
 * the right. Clicking the text drops every later step, and choosing a child replaces the later
 * steps with that child.
 */
using Resources.HorizontalTree.Nodes;
using Resources.HorizontalTree.NodeParts;

namespace Resources.HorizontalTree.NodeControls {
    public class NodeControl : NodeBaseControl {
        public NodeControl() : base() { }

        protected override PartBase CreateRight() {
            return new PartSelect();
        }

        protected override PartBase CreateLeft() {
            return new PartText();
        }

        /// <summary>
        /// The text is set first, because PartText resizes itself on a text change, and
        /// base.Initialize sizes the right part from the left part's height.
        /// </summary>
        internal override void Initialize() {
            PartLeft.Text = Node.DisplayText;
            base.Initialize();
        }

        protected override void HandleLeftPartClicked() {
            RemoveNextControl();
        }

        /// <summary>
        /// Truncates the chain after this control, then appends and activates a control for the
        /// chosen child.
        /// </summary>
        protected override void HandleSelectedNode(Node node) {
            RemoveNextControl();
            this.HorizontalTree.AddNodeControl(node);
        }
    }
}
