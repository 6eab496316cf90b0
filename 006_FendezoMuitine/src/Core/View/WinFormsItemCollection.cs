using System;
using System.Collections.ObjectModel;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A list that tells its owner about every item put in or taken out, so the owner can keep its
	/// Windows Forms controls in step.
	/// </summary>
	public class WinFormsItemCollection<T> : Collection<T>
	{
		private readonly Action<int, T> inserted;
		private readonly Action<T> removed;

		public WinFormsItemCollection(Action<int, T> inserted, Action<T> removed)
		{
			this.inserted = inserted;
			this.removed = removed;
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			inserted(index, item);
		}

		protected override void RemoveItem(int index)
		{
			var item = this[index];
			base.RemoveItem(index);
			removed(item);
		}

		protected override void SetItem(int index, T item)
		{
			removed(this[index]);
			base.SetItem(index, item);
			inserted(index, item);
		}

		protected override void ClearItems()
		{
			var items = new T[Count];
			CopyTo(items, 0);
			base.ClearItems();
			foreach (var item in items)
				removed(item);
		}
	}
}
