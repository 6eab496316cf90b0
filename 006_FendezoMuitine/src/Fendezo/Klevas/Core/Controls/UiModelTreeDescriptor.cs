using System.Collections;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list of the nodes of a tree: the rows are the nodes in tree order, each node followed
	/// by its child nodes when it is expanded (all of them with IsExpandedOnLoad).
	/// </summary>
	public abstract class UiModelTreeDescriptor<T> : UiModelListDescriptor<T>
	{
		protected UiModelTreeDescriptor(IOrmActionCollection list) : base(list)
		{
		}

		public bool HasCheckBoxes { get; set; }

		public bool IsExpandedOnLoad { get; set; }

		public override IEnumerable GetData()
		{
			return Flatten(base.GetData());
		}

		/// <summary>
		/// The nodes in tree order.
		/// </summary>
		protected List<object> Flatten(IEnumerable nodes)
		{
			List<object> result = new List<object>();
			if (nodes != null)
			{
				foreach (object node in nodes)
					AddNode(result, node);
			}
			return result;
		}

		private void AddNode(List<object> result, object node)
		{
			result.Add(node);
			ITreeNode treeNode = node as ITreeNode;
			if (treeNode == null || !treeNode.HasChildNodes)
				return;
			if (IsExpandedOnLoad)
				treeNode.IsExpanded = true;
			if (!treeNode.IsExpanded)
				return;
			foreach (ITreeNode child in treeNode.TreeNodes)
				AddNode(result, child);
		}
	}
}
