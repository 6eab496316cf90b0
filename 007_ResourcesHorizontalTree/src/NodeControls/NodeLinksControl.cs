/*
 * The fixed first control of the tree. Its left part shows an image and its right part opens a
 * list. Its node's children are, at the front, the nodes of hidden controls.
 */
using System.Windows.Forms;
using Resources.HorizontalTree.Nodes;
using Resources.HorizontalTree.NodeParts;

namespace Resources.HorizontalTree.NodeControls {
    public class NodeLinksControl : NodeBaseControl {
        public NodeLinksControl() {
        }

        protected override PartBase CreateRight() {
            return new PartLinkSelect();
        }

        protected override PartBase CreateLeft() {
            return new PartLinksImage();
        }

        /// <summary>
        /// The image part becomes a square whose side is the tree's fixed height, which requires
        /// the control to already be a child of the tree. The default image is set after
        /// base.Initialize.
        /// </summary>
        internal override void Initialize() {
            PartLeft.Size = new System.Drawing.Size(this.HorizontalTree.MinimumSize.Height, this.HorizontalTree.MinimumSize.Height);
            base.Initialize();
            Node.Image = global::Resources.HorizontalTree.Properties.Resources.DisplaySelector;
        }

        internal System.Drawing.Image RootImage {
            get { return Node.Image;}
            set { Node.Image = value;}
        }

        protected override void HandleLeftPartClicked() {
        }

        /// <summary>
        /// A node with no OwnerControl becomes the new root, rebuilding the chain. A node that
        /// belongs to a control, such as one hidden by ReArrangeControls, reactivates that control,
        /// which removes the controls after it.
        /// </summary>
        protected override void HandleSelectedNode(Node node) {
            if(node.OwnerControl == null) this.HorizontalTree.RootNode = node;
            else node.OwnerControl.ActivateFromRootControlSelector();
        }
    }
}
