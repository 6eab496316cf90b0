/*
 * Declares the delegate and enum types for each namespace of the tree. Each one is nested in a
 * class named DelegateEnum in its own namespace, so code elsewhere qualifies the name by namespace
 * to pick the right set. ControlPartStates holds the visual states that parts share with their
 * paired part.
 */
using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree {
    public class DelegateEnum {
        public delegate void DelegateNodeActivated(Nodes.Node node);
    }
}
namespace Resources.HorizontalTree.NodeControls {
    internal class DelegateEnum {
        internal delegate void DelegateLeftClicked(NodeBaseControl control);
    }
}
namespace Resources.HorizontalTree.NodeParts {
    internal class DelegateEnum {
        internal enum ControlPartStates {
            Normal,
            Hot,
            HotSelect,
            Pressed
        }

        internal delegate void DelegatePartClicked();
        internal delegate void DelegateStateChanged();
    }
}
namespace Resources.HorizontalTree.Nodes {
    internal class DelegateEnum {
        internal delegate void DelegateNodesCountChanged();
    }
}
