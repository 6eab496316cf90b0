/*
 * Tree node holding display text, an image and a tag, along with the child list from NodeBase. It
 * offers helpers to add children and separators. For the links node, it keeps the first
 * hiddenCount children as the nodes of hidden controls. Copy moves data into a control's own node
 * without changing that node's OwnerControl.
 */
using System.Drawing;
using Resources.HorizontalTree.General.Drawing;
using Resources.HorizontalTree.General.Math;

namespace Resources.HorizontalTree.Nodes {
    public class Node : NodeBase {
        private object tag;

        public object Tag {
            get { return tag; }
            set { tag = value; }
        }

        private string displayText;

        public string DisplayText {
            get { return displayText; }
            set { displayText = value; }
        }

        private Image image;

        public Image Image {
            get { return image; }
            set { image = value; }
        }

        internal Size ImageSize {
            get {
                if(image != null) return image.Size;
                return Size.Empty;
            }
        }

        public Node AddNode(string displayText, Image image, object tag) {
            Node node = new Node();
            node.displayText = displayText;
            node.image = image;
            node.tag = tag;
            AddNode(node);
            return node;
        }

        public NodeSeperator AddSeperator() {
            NodeSeperator seperator = new NodeSeperator();
            AddNode(seperator);
            return seperator;
        }

        /// <summary>
        /// NodesCountChanged is raised after Percent is set, so listeners see the final value.
        /// </summary>
        public NodeSeperator AddSeperator(int percent) {
            NodeSeperator seperator = AddSeperator();
            seperator.Percent = percent;
            CallNodesCountChanged();
            return seperator;
        }

        /// <summary>
        /// Copies text, tag, image and the child list, but not OwnerControl.
        /// </summary>
        internal static void Copy(Node source, Node target) {
            target.displayText = source.DisplayText;
            target.tag = source.Tag;
            target.image = source.Image;
            target.nodes = source.nodes;
        }

        internal bool HasHiddenNodes {
            get { return hiddenCount > 0;}
        }

        /// <summary>
        /// Inserts at index 0. Because ReArrangeControls walks right to left, hidden A, B, C are
        /// inserted as C, B, A and end up ordered A, B, C.
        /// </summary>
        internal void AddHidden(Node node) {
            nodes.Insert(0, node);
            hiddenCount++;
        }

        private NodeSeperator hiddenSeperator = new NodeSeperator();
        private int hiddenCount;

        /// <summary>
        /// Removes the first hiddenCount entries, which assumes the hidden prefix was not changed
        /// elsewhere.
        /// </summary>
        internal void RemoveAllHidden() {
            if(hiddenCount > 0) {
                nodes.RemoveRange(0, hiddenCount);
                hiddenCount = 0;
            }
        }
    }
}
