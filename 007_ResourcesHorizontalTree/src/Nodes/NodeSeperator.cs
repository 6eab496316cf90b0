/*
 * Separator entry whose Percent sets how far its drawn line is inset from each side of a row, with
 * a default of 95.
 */
using System.Windows.Forms;

using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree.Nodes {
    public class NodeSeperator:NodeBase {
        private int percent = 95;
        public int Percent {
            get { return percent; }
            set { percent = value; }
        }
    }
}
