using System;
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A node of a data tree shown in a tree list.
    /// </summary>
    public interface ITreeNode
    {
        string Key { get; }

        string Caption { get; set; }

        IEnumerable<ITreeNode> TreeNodes { get; }

        bool HasChildNodes { get; }

        bool IsChecked { get; set; }

        bool IsExpanded { get; set; }

        bool IsSelectable { get; }

        bool CanCheck { get; }

        Func<object, bool> CanCheckAction { get; set; }

        TreeNodesCollection GetChildNodes();

        void ExecuteForEachNode(NodeAction action);
    }
}
