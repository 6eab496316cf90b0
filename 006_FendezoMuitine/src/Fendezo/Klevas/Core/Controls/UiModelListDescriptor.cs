using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list of the rows of a collection (a document's items or rows read by the ORM). New
	/// records are added to the collection when their form is saved, deleted ones are taken out
	/// of it; the collection's owner stores them. Changes of the collection redraw the list.
	/// </summary>
	public abstract class UiModelListDescriptor<T> : UiModelBaseListDescriptor
	{
		private IOrmActionCollection dataSource;

		protected UiModelListDescriptor(IOrmActionCollection list)
		{
			DataSource = list;
			IsDatabaseRowEditMode = false;
		}

		public IOrmActionCollection DataSource
		{
			get { return dataSource; }
			set
			{
				if (dataSource == value)
					return;
				if (dataSource != null)
				{
					dataSource.ListUpdated -= OnCollectionChanged;
					dataSource.ListCleared -= OnCollectionChanged;
					dataSource.ItemAdded -= OnCollectionItemChanged;
					dataSource.ItemRemoved -= OnCollectionItemChanged;
					dataSource.ItemChanged -= OnCollectionItemUpdated;
				}
				dataSource = value;
				if (dataSource != null)
				{
					dataSource.ListUpdated += OnCollectionChanged;
					dataSource.ListCleared += OnCollectionChanged;
					dataSource.ItemAdded += OnCollectionItemChanged;
					dataSource.ItemRemoved += OnCollectionItemChanged;
					dataSource.ItemChanged += OnCollectionItemUpdated;
				}
				if (Control != null)
					PerformListDataLoad();
			}
		}

		private void OnCollectionChanged()
		{
			if (Control != null && !Control.IsDisposed)
				PerformListDataLoad();
		}

		private void OnCollectionItemChanged(int index, object item)
		{
			OnCollectionChanged();
		}

		private void OnCollectionItemUpdated(int index, object item)
		{
			if (Control != null && !Control.IsDisposed)
				GridContents.UpdateRow(item);
		}

		/// <summary>
		/// The records of the collection; in a grouped list (HasGroups) each group followed by its
		/// records.
		/// </summary>
		public override IEnumerable GetData()
		{
			if (DataSource == null)
				return new object[0];
			if (!HasGroups)
				return DataSource.Cast<object>().ToList();
			var result = new List<object>();
			foreach (object item in DataSource)
			{
				result.Add(item);
				if (item is IUiGridGroupDescriptor group)
					result.AddRange(group.Cast<object>());
			}
			return result;
		}

		/// <summary>
		/// Shows another collection (the same list of another record) and redraws the list.
		/// </summary>
		public void ResetBinding(IOrmActionCollection list)
		{
			DataSource = list;
			PerformRefreshData();
		}

		/// <summary>
		/// The records of the selected rows.
		/// </summary>
		public new List<OrmEntityRowCore> GetSelectedRows()
		{
			return base.GetSelectedRows().OfType<OrmEntityRowCore>().ToList();
		}

		/// <summary>
		/// The records of the rows picked (selected) in the list.
		/// </summary>
		public IEnumerable<T> PickedRecords => base.GetSelectedRows().OfType<T>().ToList();

		/// <summary>
		/// The rows of the list are the records themselves; a new row is a new record.
		/// </summary>
		protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
		{
			OrmEntityRowCore row = IsNewOperation(uiGridEditOperationType) ? GetNewOrmEntityRow()
				: (data as UiGridDataRow)?.Data as OrmEntityRowCore ?? data as OrmEntityRowCore;
			if (row != null)
				setAdditionalValuesFunction?.Invoke(row);
			return row;
		}

		protected override OrmEntityRowCore GetNewOrmEntityRow()
		{
			Type type = typeof(T);
			if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			return Activator.CreateInstance(type) as OrmEntityRowCore;
		}

		protected override OrmEntityRowCore GetOrmEntityRowByIdentity(object identity)
		{
			return GetData().OfType<OrmEntityRowCore>().FirstOrDefault(item => Equals(item.Identity, identity));
		}

		/// <summary>
		/// A saved new record is added to the collection; the values of a saved record read again
		/// from its table (IsDatabaseRowEditMode) are given to the collection's record.
		/// </summary>
		protected override void OnEditEnd(OrmEntityRowCore row)
		{
			base.OnEditEnd(row);
			bool isNew = IsNewOperation(CurrentOperationType) || CurrentOperationType == UiGridEditOperationType.Clone;
			if (isNew && row != null && IsCurrentEditSaved && DataSource != null && !DataSource.Contains(row))
				DataSource.Add(row);
			else if (!isNew && IsCurrentEditSaved && KeptRecord(row) is OrmEntityRowCore kept && kept != row)
				kept.FillFrom(row);
		}

		/// <summary>
		/// The collection's record of the row: the row itself, or, in a list whose records are read
		/// again from their table to be edited or deleted (IsDatabaseRowEditMode), the one of the
		/// same identity.
		/// </summary>
		private object KeptRecord(OrmEntityRowCore row)
		{
			if (DataSource == null || row == null)
				return null;
			if (DataSource.Contains(row))
				return row;
			return IsDatabaseRowEditMode && row.Identity != null
				? DataSource.OfType<OrmEntityRowCore>().FirstOrDefault(item => Equals(item.Identity, row.Identity)) : null;
		}

		/// <summary>
		/// An editable list that keeps a temporary item gets an empty row at its end; a value
		/// typed into it makes a new record (as a new row's record) that is added to the
		/// collection.
		/// </summary>
		protected override void AfterInitializeComponent()
		{
			base.AfterInitializeComponent();
			if (!HasTemporaryItem || !IsAutomaticNewRecordMode)
				return;
			GridContents.TemporaryRowDataGetter = () =>
			{
				OrmEntityRowCore row = NewRecordGetter?.Invoke() ?? GetOrmEntityRow(NewRecordOperationType, null);
				if (row != null)
					SetNewRowValues(row);
				return row;
			};
			GridContents.TemporaryRowCommit = data =>
			{
				if (DataSource != null && !DataSource.Contains(data))
					DataSource.Add(data);
				PerformListDataLoad();
				GridContents.SelectDataRow(data);
			};
		}

		/// <summary>
		/// Only changes of records of the list's type concern it.
		/// </summary>
		protected override bool MustExecuteDataChange(Type type, object identity)
		{
			return type != null && typeof(T).IsAssignableFrom(type);
		}

		protected override void PerformDeleteData(OrmEntityRowCore item)
		{
			object kept = KeptRecord(item);
			if (kept != null)
				DataSource.Remove(kept);
		}
	}
}
