/*
 * An action applied to a single tree node while walking a tree.
 */
namespace Fendezo.Klevas.Core.Orm
{
    public delegate void NodeAction(ITreeNode node);
}
