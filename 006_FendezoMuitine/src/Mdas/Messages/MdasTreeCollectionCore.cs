/*
 * Represents a tree node that is also the ordered list of its own child nodes, and raises
 * list-style events for the ORM collection interface. The children live in the inherited
 * Collection<ITreeNode>. TreeNodes, HasChildNodes and GetChildNodes all read from that one store.
 * The checked state is computed from the children, and setting it pushes the value down to them
 * before ItemChanged is raised. ExecuteForEachNode walks the tree depth-first, visiting each
 * parent before its children. Several IOrmActionCollection members are empty or return fixed
 * values.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fendezo.Muitine.Mdas.Messages
{
	public abstract class MdasTreeCollectionCore : Collection<ITreeNode>, ITreeNode, IOrmActionCollection
	{
		private readonly string key;
		private string caption;

		/// <summary>
		/// Derived classes cannot reach this private constructor, so they must supply a key and
		/// caption through the public one.
		/// </summary>
		private MdasTreeCollectionCore()
		{
		}

		public MdasTreeCollectionCore(string key, string caption)
		{
			this.key = key;
			Caption = caption;
		}

		/// <summary>
		/// Empty by default; derived classes may override it to build children from ORM rows.
		/// </summary>
		protected virtual void Populate(List<OrmEntityRowCore> data)
		{
		}

		public TreeNodesCollection GetChildNodes()
		{
			// The new collection receives this node in its constructor, then gets each child
			// copied in the current order.
			TreeNodesCollection treeNodesCollection = new TreeNodesCollection(this);
			foreach (ITreeNode item in this)
			{
				treeNodesCollection.Add(item);
			}
			return treeNodesCollection;
		}

		public void ExecuteForEachNode(NodeAction action)
		{
			if (action != null)
			{
				action(this);
			}
			// Recursion stops at nodes with no children, so a leaf runs the action only on itself.
			if (!HasChildNodes || TreeNodes == null)
			{
				return;
			}
			foreach (ITreeNode treeNode in TreeNodes)
			{
				treeNode.ExecuteForEachNode(action);
			}
		}

		public string Key => key;

		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		public IEnumerable<ITreeNode> TreeNodes => this;

		public bool HasChildNodes => Count > 0;

		public bool IsChecked
		{
			get
			{
				// True when no child is unchecked, so an empty collection reports true. If there
				// are two children and one is unchecked, it reports false.
				return !this.Any((ITreeNode item) => !item.IsChecked);
			}
			set
			{
				foreach (IQueryViewTreeCollectionItem item in this)
				{
					((ITreeNode)item).IsChecked = value;
				}
				// Passes this collection as the sender, so the index given to ItemChanged is this
				// node's position among its own children, or -1 when it is absent.
				OnInfoChange(this);
			}
		}

		public bool IsExpanded
		{
			get;
			set;
		}

		public bool IsSelectable => false;

		public bool CanCheck => false;

		public Func<object, bool> CanCheckAction
		{
			get;
			set;
		}

		public event ListPopulateDelegate ListUpdated;

		public event ItemEditDelegate ItemAdded;

		public event ItemEditDelegate ItemChanged;

		public event ItemEditDelegate ItemRemoved;

		public event ListPopulateDelegate ListCleared;

		private void OnListUpdate()
		{
			if (this.ListUpdated != null)
			{
				this.ListUpdated();
			}
		}

		protected virtual void OnItemAdd(int index, IQueryViewTreeCollectionItem item)
		{
			if (this.ItemAdded != null)
			{
				this.ItemAdded(index, item);
			}
		}

		public void OnInfoChange(object sender)
		{
			// Collection<T>.IndexOf returns -1 when the sender is not a child.
			int arg = IndexOf((ITreeNode)(IQueryViewTreeCollectionItem)sender);
			if (this.ItemChanged != null)
			{
				this.ItemChanged(arg, sender);
			}
		}

		protected virtual void OnItemRemove(int index, IQueryViewTreeCollectionItem item)
		{
			if (this.ItemRemoved != null)
			{
				this.ItemRemoved(index, item);
			}
		}

		private void OnListClear()
		{
			if (this.ListCleared != null)
			{
				this.ListCleared();
			}
		}

		public void FillFrom(IOrmActionCollection source)
		{
		}

		public string GetSpecifiedPath()
		{
			return "";
		}

		public void FillFrom(IOrmDataRow source)
		{
		}

		public virtual void Move(int index, ITreeNode item)
		{
			// The index applies after removal. With [A,B,C], Move(2, A) removes A to give [B,C]
			// and then inserts it to give [B,C,A]. An item that was not present is still inserted.
			try
			{
				Remove(item);
				Insert(index, item);
			}
			finally
			{
			}
		}

		public virtual void Move(int index, object item)
		{
			Move(index, (ITreeNode)item);
		}

		public IOrmActionCollection GetFilteredData(OrmDataFilter filter)
		{
			return this;
		}

		public object CreateAndAddNewRecord()
		{
			return null;
		}
	}
}
