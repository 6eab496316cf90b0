using System.Collections.ObjectModel;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// The child nodes of a tree node.
    /// </summary>
    public class TreeNodesCollection : Collection<ITreeNode>
    {
        public TreeNodesCollection(ITreeNode parent)
        {
            Parent = parent;
        }

        public ITreeNode Parent { get; }
    }
}
