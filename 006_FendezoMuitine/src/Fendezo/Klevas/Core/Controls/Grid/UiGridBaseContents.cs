using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// What a list shows, apart from the control drawing it: the columns, the rows with their
	/// records, the selection and the search text. The list control listens to its events and
	/// asks it for the values of cells.
	/// </summary>
	public class UiGridBaseContents
	{
		private UiGridDataRow selectedRow;
		private string quickSearchText = "";
		private int suspendCount;
		private bool updatePending;

		public UiGridBaseContents()
		{
			Data = new UiGridData();
			Columns = new List<IUiListColumn>();
			SelectedRows = new List<UiGridDataRow>();
			SelectedBorderWidth = 1;
			IsAllRowsChangedOnLoad = true;
			HasGridLines = true;
		}

		public UiGridData Data { get; private set; }

		public List<UiGridDataRow> Rows => Data.Rows;

		public IList<IUiListColumn> Columns { get; set; }

		public ListBehaviour Behaviour { get; set; }

		public bool CanEditRecord { get; set; }
		public bool CanDeleteRecord { get; set; }
		public bool CanCreateNewRecord { get; set; }
		public bool CanCloneRecord { get; set; }
		public bool IsEditMode { get; set; }
		public bool EnableMultipleRowsSelection { get; set; }

		public bool HideRowHeader { get; set; }
		public bool HideHeaderRow { get; set; }
		public bool HasGridLines { get; set; }
		public bool IsFocusedOnLeave { get; set; }
		public Color SelectedBackColor { get; set; }
		public int SelectedBorderWidth { get; set; }

		/// <summary>
		/// While set, the list does not move the selection itself after loading.
		/// </summary>
		public bool IgnoreSetSelectedRow { get; set; }
		public bool IgnoreFirstEditableCellSelect { get; set; }
		/// <summary>
		/// A column is editable only when its edit control getter gives a control.
		/// </summary>
		public bool CheckIfColumnIsEditableByItsControl { get; set; }
		/// <summary>
		/// When set, a load marks every row changed, so all of them are drawn again.
		/// </summary>
		public bool IsAllRowsChangedOnLoad { get; set; }
		/// <summary>
		/// While set, a row update changes the shown values only and raises no row events.
		/// </summary>
		public bool UpdateRowWithoutSideEffects { get; set; }
		public bool ForbidPopulatePickedRow { get; set; }

		/// <summary>
		/// Gives the format of a cell (called with the UiGridCell); null keeps the row's format.
		/// </summary>
		public Func<object, CellFormat> GetCellFormatDelegate { get; set; }

		/// <summary>
		/// Gives the format of a row (called with the row's record).
		/// </summary>
		public Func<object, CellFormat> GetRowFormatDelegate { get; set; }
		public Action ClearFilterAction { get; set; }

		/// <summary>
		/// Gives the record of the empty row kept at the end of an editable list; null keeps no
		/// such row. The record becomes a row of the list when a value is typed into it
		/// (TemporaryRowCommit).
		/// </summary>
		public Func<object> TemporaryRowDataGetter { get; set; }

		public Action<object> TemporaryRowCommit { get; set; }

		/// <summary>
		/// The picker the list was opened from, if any.
		/// </summary>
		public object PickerModel { get; set; }
		/// <summary>
		/// The record the picker holds when the list opens; it is selected after the load.
		/// </summary>
		public object PickedRow { get; set; }

		public IList<UiGridDataRow> SelectedRows { get; private set; }

		/// <summary>
		/// The selected rows; the selected row alone when no several rows are selected.
		/// </summary>
		public List<UiGridDataRow> GetSelectedRows()
		{
			if (SelectedRows.Count > 0)
				return SelectedRows.ToList();
			return selectedRow != null ? new List<UiGridDataRow> { selectedRow } : new List<UiGridDataRow>();
		}

		public IUiListColumn SelectedColumn { get; set; }

		/// <summary>
		/// The screen rectangle of the selected row, set by the list control.
		/// </summary>
		public Rectangle SelectedRowRectangle { get; set; }

		public UiGridDataRow SelectedRow
		{
			get { return selectedRow; }
			set
			{
				if (selectedRow == value)
					return;
				selectedRow = value;
				SelectedRows.Clear();
				if (value != null)
					SelectedRows.Add(value);
				OnSelectedRowChange(this, EventArgs.Empty);
			}
		}

		public UiGridDataRow ActiveRow
		{
			get { return SelectedRow; }
			set { SelectedRow = value; }
		}

		public string QuickSearchText
		{
			get { return quickSearchText; }
			set
			{
				if (quickSearchText == (value ?? ""))
					return;
				quickSearchText = value ?? "";
				SearchTextChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler SelectedRowChanged;
		public event Action<UiGridDataRow> RowSelectionChanged;
		public event Action<int, UiGridRow> RowChanged;
		public event EventHandler SearchTextChanged;
		public event EventHandler FocusQuickFind;
		/// <summary>
		/// The rows were replaced; the list control draws them again.
		/// </summary>
		public event EventHandler ListUpdated;
		public event EventHandler SummaryUpdated;
		public event EventHandler NewRecordRequest;
		public event EventHandler EditRecordRequest;

		/// <summary>
		/// Replaces the rows by the records given (ORM rows, DataRows of a table, or any objects).
		/// </summary>
		public void SetData(IEnumerable records)
		{
			Data.Rows.Clear();
			if (records != null)
			{
				IEnumerable source = records is DataTable table ? table.Rows : records;
				int index = 0;
				foreach (object item in source)
					Data.Rows.Add(new UiGridDataRow(index++, item) { Contents = this });
			}
			if (selectedRow != null && !Data.Rows.Contains(selectedRow))
			{
				UiGridDataRow same = Data.Rows.FirstOrDefault(item => Equals(item.Data, selectedRow.Data));
				selectedRow = null;
				if (same != null)
					SelectedRow = same;
				else
					OnSelectedRowChange(this, EventArgs.Empty);
			}
			PerformNotifyListUpdated();
		}

		/// <summary>
		/// Orders the rows by the values of the column (groups keep their place).
		/// </summary>
		public void SortBy(IUiListColumn column, bool descending)
		{
			if (column == null || Data.Rows.Any(item => item.Data is IUiGridGroupDescriptor))
				return;
			var ordered = Data.Rows.Select((row, index) => new { row, index, value = GetCellValue(row.Data, column.DataSource) });
			var comparer = Comparer<object>.Create(CompareValues);
			ordered = descending ? ordered.OrderByDescending(item => item.value, comparer).ThenBy(item => item.index)
				: ordered.OrderBy(item => item.value, comparer).ThenBy(item => item.index);
			List<UiGridDataRow> rows = ordered.Select(item => item.row).ToList();
			Data.Rows.Clear();
			for (int i = 0; i < rows.Count; i++)
			{
				rows[i].Index = i;
				Data.Rows.Add(rows[i]);
			}
			PerformNotifyListUpdated();
		}

		private static int CompareValues(object left, object right)
		{
			if (left == null || right == null)
				return left == null ? (right == null ? 0 : -1) : 1;
			if (left is IComparable comparable && left.GetType() == right.GetType())
				return comparable.CompareTo(right);
			return string.Compare(Convert.ToString(left), Convert.ToString(right), StringComparison.CurrentCulture);
		}

		public UiGridDataRow GetRowByData(object data)
		{
			if (data == null)
				return null;
			return Data.Rows.FirstOrDefault(item => ReferenceEquals(item.Data, data)) ?? Data.Rows.FirstOrDefault(item => Equals(item.Data, data));
		}

		/// <summary>
		/// Selects the row holding the record; a record not in the list leaves the selection.
		/// </summary>
		public void SelectDataRow(object data)
		{
			UiGridDataRow row = data as UiGridDataRow ?? GetRowByData(data);
			if (row != null)
				SelectedRow = row;
		}

		/// <summary>
		/// Selects the picked record when there is one in the list, otherwise the first row.
		/// </summary>
		public void SelectDefaultRow()
		{
			UiGridDataRow row = null;
			if (PickedRow != null && !ForbidPopulatePickedRow)
				row = GetRowByData(PickedRow);
			SelectedRow = row ?? Data.Rows.FirstOrDefault();
		}

		public void SetSelectedRows(IEnumerable<UiGridDataRow> rows)
		{
			List<UiGridDataRow> list = rows.ToList();
			SelectedRows.Clear();
			foreach (UiGridDataRow row in list)
				SelectedRows.Add(row);
			UiGridDataRow first = list.FirstOrDefault();
			if (selectedRow != first)
			{
				selectedRow = first;
				OnSelectedRowChange(this, EventArgs.Empty);
			}
		}

		public void OnSelectedRowChange(object sender, EventArgs e)
		{
			SelectedRowChanged?.Invoke(sender, e);
			RowSelectionChanged?.Invoke(selectedRow);
		}

		public void SuspendPopulateControl()
		{
			suspendCount++;
		}

		public void ResumePopulateControl()
		{
			if (suspendCount > 0)
				suspendCount--;
			if (suspendCount == 0 && updatePending)
			{
				updatePending = false;
				ListUpdated?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool IsPopulateSuspended => suspendCount > 0;

		public void PerformNotifyListUpdated()
		{
			if (suspendCount > 0)
			{
				updatePending = true;
				return;
			}
			ListUpdated?.Invoke(this, EventArgs.Empty);
		}

		public void PerformNotifySummaryUpdated()
		{
			SummaryUpdated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Draws the row of the record (or the given row) again.
		/// </summary>
		public void UpdateRow(object row, bool markChanged = false)
		{
			UiGridDataRow gridRow = row as UiGridDataRow ?? GetRowByData(row);
			if (gridRow == null)
				return;
			if (!UpdateRowWithoutSideEffects || markChanged)
				RowChanged?.Invoke(gridRow.Index, gridRow);
		}

		/// <summary>
		/// Puts the given records in place of the rows holding the same records (matched by the
		/// value of their key), and draws those rows again.
		/// </summary>
		public void PerformUpdateValues(IEnumerable records, bool markChanged)
		{
			foreach (object record in records)
			{
				UiGridDataRow gridRow = GetRowByData(record) ?? Data.Rows.FirstOrDefault(item => IsSameRecord(item.Data, record));
				if (gridRow == null)
					continue;
				gridRow.Data = record;
				UpdateRow(gridRow, markChanged);
			}
		}

		private static bool IsSameRecord(object data, object record)
		{
			if (data == null || record == null || data.GetType() != record.GetType())
				return false;
			PropertyInfo identity = record.GetType().GetProperty("Identity", BindingFlags.Public | BindingFlags.Instance);
			if (identity == null)
				return false;
			return Equals(identity.GetValue(data, null), identity.GetValue(record, null));
		}

		public void PerformNewRecord()
		{
			NewRecordRequest?.Invoke(this, EventArgs.Empty);
		}

		public void PerformEditRecord()
		{
			EditRecordRequest?.Invoke(this, EventArgs.Empty);
		}

		public void PerformFocusQuickFind()
		{
			FocusQuickFind?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Makes sure a row is selected when the list has rows, so that a new record has a place.
		/// </summary>
		public void EnsureTemporaryItem()
		{
			if (selectedRow == null && Data.Rows.Count > 0)
				SelectedRow = Data.Rows[Data.Rows.Count - 1];
		}

		/// <summary>
		/// The value a cell shows: the column's member read from the row's record.
		/// </summary>
		public static object GetCellValue(object data, string member)
		{
			if (data == null || string.IsNullOrEmpty(member))
				return null;
			if (data is DataRow dataRow)
			{
				if (dataRow.Table.Columns.Contains(member))
					return dataRow[member] is DBNull ? null : dataRow[member];
				return null;
			}
			object current = data;
			foreach (string part in member.Split('.'))
			{
				if (current == null)
					return null;
				PropertyInfo property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (property != null)
				{
					current = property.GetValue(current, null);
					continue;
				}
				FieldInfo field = current.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (field == null)
					return null;
				current = field.GetValue(current);
			}
			return current;
		}

		/// <summary>
		/// Writes a value edited in a cell back into the record.
		/// </summary>
		public static void SetCellValue(object data, string member, object value)
		{
			if (data == null || string.IsNullOrEmpty(member))
				return;
			if (data is DataRow dataRow)
			{
				if (dataRow.Table.Columns.Contains(member))
					dataRow[member] = value ?? DBNull.Value;
				return;
			}
			string[] parts = member.Split('.');
			object current = data;
			for (int i = 0; i < parts.Length - 1 && current != null; i++)
				current = current.GetType().GetProperty(parts[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(current, null);
			if (current == null)
				return;
			PropertyInfo property = current.GetType().GetProperty(parts[parts.Length - 1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			// A document's member is an item (read-only property): the cell's value is the item's.
			if (property != null && property.GetValue(current, null) is Framework.Core.Documents.IDocumentItem item)
			{
				item.ValueObject = value;
				return;
			}
			if (property == null || !property.CanWrite)
				return;
			Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			object converted = value;
			if (value != null && !target.IsInstanceOfType(value))
				converted = Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
			property.SetValue(current, converted, null);
		}

		public CellFormat GetRowFormat(object data)
		{
			return GetRowFormatDelegate?.Invoke(data);
		}

		public CellFormat GetCellFormat(UiGridCell cell)
		{
			return GetCellFormatDelegate?.Invoke(cell);
		}
	}
}
