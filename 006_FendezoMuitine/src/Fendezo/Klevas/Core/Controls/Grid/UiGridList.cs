/*
 * Shows a UiGridBaseContents in a DataGridView in virtual mode: the grid holds only a row count
 * and asks for each value as it paints. Setting Contents hooks its events and builds columns and
 * rows, and a list update refills them. Selection is copied both ways under the isSyncingSelection
 * guard, so neither side echoes the other. Columns may edit through their own controls laid over
 * the cell, or show per-cell controls kept in cellControls. An editable list with a temporary row
 * getter adds an empty last row that creates a record when typed into.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The Windows Forms list: a DataGridView in virtual mode showing the rows of its contents.
	/// Cell values are read from the rows' records by the columns' members; edited values are
	/// written back and reported by CellEdited. Double click or Enter on a row raises Pick.
	/// </summary>
	public class UiGridList : WinFormsControl<DataGridView>, IUiList
	{
		/// <summary>
		/// Source of rows, columns, selection and formats; it is replaced only through Contents, so
		/// its event handlers move with it.
		/// </summary>
		private UiGridBaseContents contents;
		/// <summary>
		/// True while code changes either selection, so the selection events this raises are not
		/// copied back.
		/// </summary>
		private bool isSyncingSelection;
		private Font groupFont;
		/// <summary>
		/// The native control of the open column editor, or null when none is open. While it is
		/// set, new cell edits are cancelled and typed characters go to it.
		/// </summary>
		private Control editControl;
		/// <summary>
		/// One control per displayed row and column. Each is made on first layout and disposed on
		/// every Populate, as the rows they belong to may be gone.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<Tuple<UiGridDataRow, DataGridViewColumn>, Control> cellControls =
			new System.Collections.Generic.Dictionary<Tuple<UiGridDataRow, DataGridViewColumn>, Control>();

		public UiGridList() : this(new DataGridView())
		{
		}

		public UiGridList(DataGridView grid) : base(grid)
		{
			// In virtual mode the grid keeps no values: OnCellValueNeeded supplies them and
			// OnCellValuePushed receives edits.
			grid.VirtualMode = true;
			grid.AutoGenerateColumns = false;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.AllowUserToResizeRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.RowHeadersWidth = 24;
			grid.BackgroundColor = SystemColors.Window;
			grid.BorderStyle = BorderStyle.None;
			grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			grid.CellValueNeeded += OnCellValueNeeded;
			grid.CellValuePushed += OnCellValuePushed;
			grid.CellFormatting += OnCellFormatting;
			grid.CellBeginEdit += OnCellBeginEdit;
			// A link is clicked anywhere in its cell: a column made a link after it was built (as
			// lists do on loading) is a text column, whose clicks Mono hands on as no content click.
			grid.CellClick += OnCellClick;
			grid.CellDoubleClick += OnCellDoubleClick;
			grid.SelectionChanged += OnGridSelectionChanged;
			grid.CurrentCellChanged += (sender, e) => UpdateSelectedColumn();
			// A check box click commits at once, so its value is pushed on the click rather than
			// when the cell is left.
			grid.CurrentCellDirtyStateChanged += (sender, e) =>
			{
				if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
					grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			};
			grid.KeyDown += OnGridKeyDown;
			grid.KeyPress += OnGridKeyPress;
			grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
			// Cell controls sit in the grid's client area, so anything that moves cells has them
			// placed again.
			grid.Scroll += (sender, e) => LayoutCellControls();
			grid.SizeChanged += (sender, e) => LayoutCellControls();
			grid.HandleCreated += (sender, e) => LayoutCellControls();
			grid.ColumnWidthChanged += (sender, e) => LayoutCellControls();
			// A value the grid cannot parse or format is dropped without an exception being
			// raised.
			grid.DataError += (sender, e) => e.ThrowException = false;
		}

		public UiGridBaseContents Contents
		{
			get { return contents; }
			set
			{
				// Setting the same contents does nothing. Otherwise the handlers are unhooked from
				// the old contents and hooked to the new before columns and rows are rebuilt; null
				// leaves an empty grid.
				if (contents == value)
					return;
				if (contents != null)
				{
					contents.ListUpdated -= OnListUpdated;
					contents.SelectedRowChanged -= OnContentsSelectedRowChanged;
					contents.RowChanged -= OnRowChanged;
				}
				contents = value;
				if (contents != null)
				{
					contents.ListUpdated += OnListUpdated;
					contents.SelectedRowChanged += OnContentsSelectedRowChanged;
					contents.RowChanged += OnRowChanged;
				}
				BuildColumns();
				Populate();
			}
		}

		public bool CanResizeColumns
		{
			get { return Control.AllowUserToResizeColumns; }
			set { Control.AllowUserToResizeColumns = value; }
		}

		public bool CanReorderRows { get; set; }

		public bool CanReorderColumns
		{
			get { return Control.AllowUserToOrderColumns; }
			set { Control.AllowUserToOrderColumns = value; }
		}

		public override bool ReadOnly
		{
			get { return Control.ReadOnly; }
			set
			{
				Control.ReadOnly = value;
				// Each column's flag is recomputed from its item after the grid flag changes.
				ApplyColumnsReadOnly();
			}
		}

		public bool HideSelection { get; set; }

		/// <summary>
		/// The rows show their records' edit forms (a list of item forms), which RowControlGetter gives.
		/// </summary>
		public bool ShowsItemForms { get; set; }

		/// <summary>
		/// The control a row shows over its whole width, at the control's height.
		/// </summary>
		public Func<UiGridDataRow, IUiControl> RowControlGetter { get; set; }

		public bool WordWrap
		{
			get { return Control.DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
			set
			{
				Control.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False;
				// With wrapping on, rows grow to fit all their cells' text.
				Control.AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
			}
		}

		public Point ActiveCell
		{
			get
			{
				DataGridViewCell cell = Control.CurrentCell;
				return cell == null ? new Point(-1, -1) : new Point(cell.ColumnIndex, cell.RowIndex);
			}
			set
			{
				// X is the column and Y the row. An index out of range or a hidden column is
				// ignored, since the grid refuses a hidden current cell.
				if (value.X >= 0 && value.X < Control.ColumnCount && value.Y >= 0 && value.Y < Control.RowCount && Control.Columns[value.X].Visible)
					Control.CurrentCell = Control[value.X, value.Y];
			}
		}

		public object SelectedObject
		{
			// Null when there are no contents or no selected row.
			get { return contents?.SelectedRow?.Data; }
			set { SetSelectedObject(value); }
		}

		public event EventHandler<PickEventArgs> Pick;
		public event Action<UiGridCell> CellEdited;
		public event Action<UiGridCell> CellEditStarted;
		public event Action<UiGridCell> LinkClicked;

		public void SetSelectedObject(object data)
		{
			// The contents choose the row; the grid then copies that choice.
			contents?.SelectDataRow(data);
			CheckSelectedRows();
		}

		/// <summary>
		/// Copies the contents' selection into the grid. Every selected row within the grid's row
		/// count is selected, and the current cell moves to the contents' selected row, keeping its
		/// column or taking the first visible one.
		/// </summary>
		public void CheckSelectedRows()
		{
			if (contents == null)
				return;
			isSyncingSelection = true;
			try
			{
				Control.ClearSelection();
				foreach (UiGridDataRow row in contents.SelectedRows)
				{
					if (row.Index >= 0 && row.Index < Control.RowCount)
						Control.Rows[row.Index].Selected = true;
				}
				UiGridDataRow selected = contents.SelectedRow;
				if (selected != null && selected.Index >= 0 && selected.Index < Control.RowCount)
				{
					int column = Control.CurrentCell?.ColumnIndex ?? FirstVisibleColumn();
					// The cell is moved only when it is on another row, so its column stays and no
					// needless current cell change is raised.
					if (column >= 0 && (Control.CurrentCell == null || Control.CurrentCell.RowIndex != selected.Index))
						Control.CurrentCell = Control[column, selected.Index];
					Control.Rows[selected.Index].Selected = true;
				}
			}
			finally
			{
				isSyncingSelection = false;
			}
			// Runs after the guard is lifted, once the current cell is final.
			UpdateSelectedRowRectangle();
		}

		public void PerformPick()
		{
			if (contents?.SelectedRow != null)
				RaisePick(contents.SelectedRow);
		}

		public int GetRowsHeight()
		{
			// Header height plus every row: a 23 px header and three 22 px rows give 89.
			int height = Control.ColumnHeadersVisible ? Control.ColumnHeadersHeight : 0;
			foreach (DataGridViewRow row in Control.Rows)
				height += row.Height;
			return height;
		}

		public int GetColumnsWidth()
		{
			// Row header width plus visible columns only: 24 plus visible columns of 100 and 50
			// gives 174, whatever the hidden ones' widths.
			int width = Control.RowHeadersVisible ? Control.RowHeadersWidth : 0;
			foreach (DataGridViewColumn column in Control.Columns)
			{
				if (column.Visible)
					width += column.Width;
			}
			return width;
		}

		private int FirstVisibleColumn()
		{
			DataGridViewColumn column = Control.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			return column?.Index ?? -1;
		}

		private void BuildColumns()
		{
			// Columns are cleared first, so null contents leave none.
			Control.Columns.Clear();
			if (contents == null)
				return;
			Control.ColumnHeadersVisible = !contents.HideHeaderRow;
			Control.RowHeadersVisible = !contents.HideRowHeader;
			Control.CellBorderStyle = contents.HasGridLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
			Control.MultiSelect = contents.EnableMultipleRowsSelection;
			// A colour with zero alpha, such as Color.Empty, keeps the grid's own selection
			// colour.
			if (contents.SelectedBackColor.A > 0)
				Control.DefaultCellStyle.SelectionBackColor = contents.SelectedBackColor;
			foreach (IUiListColumn item in contents.Columns)
			{
				DataGridViewColumn column;
				// Custom drawn columns show an image, links show a link, Bool, Boolean and
				// Checkbox fields show a check box, and anything else shows text.
				if (item.IsCustomDraw)
					column = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
				else if (item.IsLink)
					column = new DataGridViewLinkColumn();
				else if (item.FieldType == QueryFieldType.Bool || item.FieldType == QueryFieldType.Boolean || item.FieldType == QueryFieldType.Checkbox)
					column = new DataGridViewCheckBoxColumn();
				else
					column = new DataGridViewTextBoxColumn();
				column.HeaderText = item.Caption ?? "";
				column.Name = item.DataSource ?? "";
				// The column item rides in Tag, and every handler reads it back from there.
				column.Tag = item;
				// A width below 2, such as 0, becomes 2.
				column.Width = Math.Max(item.Width, 2);
				// Programmatic sorting means the grid never sorts on its own;
				// OnColumnHeaderMouseClick asks the contents to sort.
				column.SortMode = item.IsSortable ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
				if (item.IsFullWidthColumn)
					column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				if (item.WordWrap)
					column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
				// Number fields are right aligned, all others left.
				column.DefaultCellStyle.Alignment = IsNumber(item.FieldType) ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
				Control.Columns.Add(column);
				// Mono sets it only on a column that is in a grid.
				if (column is DataGridViewLinkColumn)
					((DataGridViewLinkColumn)column).TrackVisitedState = false;
			}
			ApplyColumnsReadOnly();
		}

		private bool HasSameColumns()
		{
			// The same items in the same order, compared by reference, keep the built columns and
			// any width the user set.
			if (Control.ColumnCount != contents.Columns.Count)
				return false;
			for (int i = 0; i < Control.ColumnCount; i++)
			{
				if (!ReferenceEquals(Control.Columns[i].Tag, contents.Columns[i]))
					return false;
			}
			return true;
		}

		private void ApplyColumnsReadOnly()
		{
			foreach (DataGridViewColumn column in Control.Columns)
			{
				IUiListColumn item = column.Tag as IUiListColumn;
				if (item == null)
					continue;
				// A cell is editable only when its item is editable and is not read-only, custom
				// drawn or a link. With CheckIfColumnIsEditableByItsControl set, it also needs an
				// EditControlGetter.
				bool editable = item.IsEditable && !item.IsReadOnly && !item.IsCustomDraw && !item.IsLink;
				if (contents != null && contents.CheckIfColumnIsEditableByItsControl)
					editable = editable && item.EditControlGetter != null;
				column.ReadOnly = !editable;
			}
		}

		/// <summary>
		/// An editable list with a temporary row getter shows an empty row at its end.
		/// </summary>
		private bool HasTemporaryRow => contents?.TemporaryRowDataGetter != null && !Control.ReadOnly;

		/// <summary>
		/// The temporary row's index is one past the last record, so with five rows it is 5.
		/// </summary>
		private bool IsTemporaryRow(int rowIndex) => HasTemporaryRow && rowIndex == contents.Rows.Count;

		/// <summary>
		/// Number types are right aligned and take an N format with the column's decimals.
		/// </summary>
		private static bool IsNumber(QueryFieldType type)
		{
			switch (type)
			{
				case QueryFieldType.Int:
				case QueryFieldType.Integer:
				case QueryFieldType.Number:
				case QueryFieldType.Numeric:
				case QueryFieldType.NUMERIC:
				case QueryFieldType.Decimal:
				case QueryFieldType.Decimal3:
				case QueryFieldType.Double:
				case QueryFieldType.Float:
				case QueryFieldType.Currency:
				case QueryFieldType.Money:
				case QueryFieldType.QueryFieldDecimal:
				case QueryFieldType.QueryFieldMoney:
					return true;
				default:
					return false;
			}
		}

		public void PerformRefreshControls()
		{
			Populate();
		}

		public bool Focus(bool force)
		{
			// force activates the form first, so focus can be taken from another window.
			if (force)
				Control.FindForm()?.Activate();
			return Control.Focus();
		}

		private void Populate()
		{
			// Suspended contents keep the grid as it is until the next update.
			if (contents == null || contents.IsPopulateSuspended)
				return;
			if (!HasSameColumns())
				BuildColumns();
			// The current cell keeps its column when the rows are shown again (a value typed into the
			// empty row and Tab go on in the record's next column).
			int currentColumn = Control.CurrentCell?.ColumnIndex ?? -1;
			isSyncingSelection = true;
			try
			{
				// Dropping to zero rows first makes the virtual grid forget every cached row and
				// ask for all values again.
				Control.RowCount = 0;
				// Rows of a grid with no columns get one column, as .NET gives them (Mono fails).
				if (Control.ColumnCount == 0 && contents.Rows.Count + (HasTemporaryRow ? 1 : 0) > 0)
					Control.ColumnCount = 1;
				if (RowControlGetter != null && Control.ColumnCount > 0)
				{
					// A grid of row controls shows one filling column without headers.
					Control.ColumnHeadersVisible = false;
					Control.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}
				// Records plus the empty row: three records in an editable list with a getter give
				// 4 rows.
				Control.RowCount = contents.Rows.Count + (HasTemporaryRow ? 1 : 0);
			}
			finally
			{
				isSyncingSelection = false;
			}
			Control.Invalidate();
			CheckSelectedRows();
			if (currentColumn >= 0 && currentColumn < Control.ColumnCount && Control.Columns[currentColumn].Visible && Control.CurrentCell != null)
				Control.CurrentCell = Control[currentColumn, Control.CurrentCell.RowIndex];
			// Cached cell controls belong to the old rows, so they are disposed and made again for
			// the rows now shown.
			ClearCellControls();
			LayoutCellControls();
		}

		/// <summary>
		/// The getter of the controls the cells of a query column show (the field's
		/// CustomCellGetterFunction), or of the rows' item forms; null for plain columns.
		/// </summary>
		private Func<UiGridCell, IUiControl> GetCellControlGetter(DataGridViewColumn column)
		{
			// Row controls take precedence, so every column then gets the row's control.
			if (RowControlGetter != null)
				return cell => RowControlGetter(cell.Row as UiGridDataRow);
			return (column.Tag as Query.ColumnItem)?.Field?.CustomCellGetterFunction;
		}

		private void ClearCellControls()
		{
			foreach (Control cellControl in cellControls.Values)
			{
				Control.Controls.Remove(cellControl);
				cellControl.Dispose();
			}
			cellControls.Clear();
		}

		/// <summary>
		/// Places the controls of the displayed cells of columns that show controls over their
		/// cells, making each once.
		/// </summary>
		private void LayoutCellControls()
		{
			// No layout happens before the grid has a handle, since display rectangles need one;
			// HandleCreated runs it later.
			if (contents == null || !Control.IsHandleCreated)
				return;
			var columns = Control.Columns.Cast<DataGridViewColumn>().Where(item => item.Visible && GetCellControlGetter(item) != null).ToList();
			if (columns.Count == 0)
				return;
			// All controls are hidden first, so those of rows scrolled away stay hidden.
			foreach (Control cellControl in cellControls.Values)
				cellControl.Visible = false;
			int first = Math.Max(Control.FirstDisplayedScrollingRowIndex, 0);
			// Only displayed records are laid out, never the temporary row. With first shown row
			// 10, 15 rows displayed and 20 records, rows 10 to 19 are laid out.
			int last = Math.Min(first + Control.DisplayedRowCount(true), contents.Rows.Count);
			for (int rowIndex = first; rowIndex < last; rowIndex++)
			{
				UiGridDataRow row = contents.Rows[rowIndex];
				foreach (DataGridViewColumn column in columns)
				{
					var key = Tuple.Create(row, column);
					if (!cellControls.TryGetValue(key, out Control cellControl))
					{
						IUiControl uiControl = GetCellControlGetter(column)(new UiGridCell(row, column.Tag as IUiListColumn, null));
						cellControl = uiControl?.NativeControl as Control;
						// A getter that gives no WinForms control leaves the cell plain; nothing
						// is cached, so the getter is asked again on the next layout.
						if (cellControl == null)
							continue;
						cellControls.Add(key, cellControl);
						Control.Controls.Add(cellControl);
						// A row control sets its row's height to the larger of its height and
						// preferred height, plus 1 px.
						if (RowControlGetter != null)
							Control.Rows[rowIndex].Height = Math.Max(cellControl.Height, cellControl.PreferredSize.Height) + 1;
					}
					Rectangle bounds = Control.GetCellDisplayRectangle(column.Index, rowIndex, true);
					cellControl.Bounds = bounds;
					// A cell not on screen has an empty display rectangle, so its control hides.
					cellControl.Visible = !bounds.IsEmpty;
				}
			}
		}

		private void OnListUpdated(object sender, EventArgs e)
		{
			// The update may come from another thread, so the refill is posted to the grid's
			// thread.
			if (Control.InvokeRequired)
				Control.BeginInvoke(new Action(Populate));
			else
				Populate();
		}

		private void OnRowChanged(int index, UiGridRow row)
		{
			// Repainting the row asks the contents for its values again.
			if (index >= 0 && index < Control.RowCount)
				Control.InvalidateRow(index);
		}

		private void OnContentsSelectedRowChanged(object sender, EventArgs e)
		{
			// Ignored while the grid itself is setting the contents' selection.
			if (!isSyncingSelection)
				CheckSelectedRows();
		}

		private void OnGridSelectionChanged(object sender, EventArgs e)
		{
			if (isSyncingSelection || contents == null)
				return;
			isSyncingSelection = true;
			try
			{
				// With no whole row selected, the current cell's row stands for the selection.
				var rows = Control.SelectedRows.Cast<DataGridViewRow>().Select(item => item.Index).ToList();
				if (rows.Count == 0 && Control.CurrentCell != null)
					rows.Add(Control.CurrentCell.RowIndex);
				int current = Control.CurrentCell?.RowIndex ?? -1;
				// The current row goes first and the others follow in index order, with the
				// temporary row left out: rows 5, 2 and 7 with 7 current give 7, 2, 5.
				var ordered = rows.Distinct().OrderBy(item => item == current ? 0 : 1).ThenBy(item => item)
					.Where(item => item >= 0 && item < contents.Rows.Count).Select(item => contents.Rows[item]);
				UpdateSelectedRowRectangle();
				contents.SetSelectedRows(ordered);
			}
			finally
			{
				isSyncingSelection = false;
			}
		}

		private void UpdateSelectedColumn()
		{
			if (contents == null)
				return;
			// Null when there is no current cell or its column has no item.
			contents.SelectedColumn = Control.CurrentCell?.OwningColumn?.Tag as IUiListColumn;
		}

		private void UpdateSelectedRowRectangle()
		{
			if (contents == null || !Control.IsHandleCreated)
				return;
			int index = Control.CurrentCell?.RowIndex ?? -1;
			if (index < 0)
				return;
			Rectangle rectangle = Control.GetRowDisplayRectangle(index, false);
			// The current row's rectangle is not clipped to the visible area and is given in
			// screen coordinates.
			contents.SelectedRowRectangle = Control.RectangleToScreen(rectangle);
		}

		private UiGridCell GetCell(int columnIndex, int rowIndex, object value)
		{
			// Null for the temporary row, a header row, or any index out of range.
			if (contents == null || rowIndex < 0 || rowIndex >= contents.Rows.Count || columnIndex < 0 || columnIndex >= Control.ColumnCount)
				return null;
			return new UiGridCell(contents.Rows[rowIndex], Control.Columns[columnIndex].Tag as IUiListColumn, value);
		}

		private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// The temporary row and anything past the records get no value and show empty.
			if (contents == null || e.RowIndex < 0 || e.RowIndex >= contents.Rows.Count)
				return;
			IUiListColumn column = Control.Columns[e.ColumnIndex].Tag as IUiListColumn;
			if (column == null)
				return;
			UiGridDataRow row = contents.Rows[e.RowIndex];
			if (row.Data is IUiGridGroupDescriptor group)
			{
				// A group's row shows its description in the first column.
				e.Value = e.ColumnIndex == FirstVisibleColumn() ? group.Description : null;
				return;
			}
			if (column.IsCustomDraw)
			{
				e.Value = column.CustomDrawFunction?.Invoke(new UiGridCell(row, column, null));
				return;
			}
			object value = UiGridBaseContents.GetCellValue(row.Data, column.DataSource);
			// Values the grid cannot format become text; a Guid, which is not IConvertible, shows
			// its ToString. Numbers and dates stay as they are, so the column formats apply.
			if (value != null && !(value is string) && !(value is bool) && !(value is IConvertible) && !(value is Image))
				value = value.ToString();
			e.Value = value;
		}

		private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (IsTemporaryRow(e.RowIndex))
			{
				// A value typed into the empty row makes its record and adds it to the list.
				object data = contents.TemporaryRowDataGetter();
				// No record from the getter means the typed value is dropped.
				if (data == null)
					return;
				UiGridDataRow newRow = new UiGridDataRow(e.RowIndex, data) { Contents = contents };
				// CellEdited gets a row built around the new record, with the temporary row's
				// index, before the record is in the list.
				CellEdited?.Invoke(new UiGridCell(newRow, Control.Columns[e.ColumnIndex].Tag as IUiListColumn, e.Value));
				BeginInvokeCommit(data);
				return;
			}
			UiGridCell cell = GetCell(e.ColumnIndex, e.RowIndex, e.Value);
			if (cell == null)
				return;
			// The record itself is not written here; CellEdited gets the pushed value, then the
			// contents refresh the row through UpdateRow.
			CellEdited?.Invoke(cell);
			contents.UpdateRow(cell.Row);
		}

		private void BeginInvokeCommit(object data)
		{
			// The list is filled again by the commit, so it runs after the grid ends the edit.
			Control.BeginInvoke(new Action(() => contents?.TemporaryRowCommit?.Invoke(data)));
		}

		private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// An open edit control is the cell's editor: the character of the key that opened it comes
			// on to the grid after it, and goes into the control (OnGridKeyPress).
			if (editControl != null)
			{
				e.Cancel = true;
				return;
			}
			if (IsTemporaryRow(e.RowIndex))
			{
				IUiListColumn column = Control.Columns[e.ColumnIndex].Tag as IUiListColumn;
				if (column?.EditControlGetter != null)
				{
					// The empty row gets its record first; the column's control then edits it.
					e.Cancel = true;
					// The commit refills the list, so it is posted to run after this event. The
					// new record is then found by reference and its editor opened in the same
					// column.
					object data = contents.TemporaryRowDataGetter();
					int columnIndex = e.ColumnIndex;
					if (data != null)
						Control.BeginInvoke(new Action(() =>
						{
							contents.TemporaryRowCommit?.Invoke(data);
							int rowIndex = contents.Rows.FindIndex(row => row.Data == data);
							if (rowIndex >= 0)
								ShowEditControl(GetCell(columnIndex, rowIndex, null), columnIndex, rowIndex);
						}));
				}
				// Columns without an edit control let the grid edit the empty row itself, and the
				// pushed value then creates the record.
				return;
			}
			UiGridCell cell = GetCell(e.ColumnIndex, e.RowIndex, Control[e.ColumnIndex, e.RowIndex].Value);
			if (cell == null)
				return;
			if ((cell.Row as UiGridDataRow)?.Data is IUiGridGroupDescriptor)
			{
				// Group rows are never edited.
				e.Cancel = true;
				return;
			}
			CellEditStarted?.Invoke(cell);
			if (cell.Column?.EditControlGetter != null)
			{
				// The column edits its cells with its own (bound) control, placed over the cell.
				e.Cancel = true;
				ShowEditControl(cell, e.ColumnIndex, e.RowIndex);
			}
		}

		/// <summary>
		/// Places the column's edit control over the cell; leaving it writes its binding, takes it
		/// away and reports the edit.
		/// </summary>
		private void ShowEditControl(UiGridCell cell, int columnIndex, int rowIndex)
		{
			IUiBindableControl editor = cell.Column.EditControlGetter(cell);
			Control native = editor?.NativeControl as Control;
			if (native == null)
				return;
			// Bounds of the whole cell, even when part of it is scrolled out of view.
			native.Bounds = Control.GetCellDisplayRectangle(columnIndex, rowIndex, false);
			editControl = native;
			Control.Controls.Add(native);
			native.BringToFront();
			// Close runs once only, because removing the control and focusing the grid may raise
			// Leave after Enter or Escape has already closed it.
			bool isClosed = false;
			EventHandler close = null;
			close = (sender, e) =>
			{
				if (isClosed)
					return;
				isClosed = true;
				editControl = null;
				Control.Controls.Remove(native);
				try
				{
					// The binding is written before CellEdited and SetCellValue, and the row is
					// refreshed even when the value was refused.
					editor.WriteBinding();
					CellEdited?.Invoke(new UiGridCell(cell.Row, cell.Column, editor.Value));
					UiGridBaseContents.SetCellValue((cell.Row as UiGridDataRow)?.Data, cell.Column.DataSource, editor.Value);
				}
				catch (FormatException)
				{
					// A value the cell cannot take is refused, as the grid's DataError refuses its own cells'.
				}
				contents?.UpdateRow(cell.Row);
				Control.Focus();
			};
			native.Leave += close;
			native.KeyDown += (sender, e) =>
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				{
					e.Handled = e.SuppressKeyPress = true;
					// Escape reloads the control from the record first, so the write that follows
					// puts the old value back.
					if (e.KeyCode == Keys.Escape)
						editor.UpdateBinding();
					close(native, EventArgs.Empty);
				}
			};
			native.Focus();
		}

		private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (contents == null || e.RowIndex < 0 || e.RowIndex >= contents.Rows.Count)
				return;
			IUiListColumn column = Control.Columns[e.ColumnIndex].Tag as IUiListColumn;
			// A negative decimals count leaves the number unformatted. A count of 2 gives N2,
			// which shows 1234.5 as 1,234.50 in a culture that groups with commas.
			if (column != null && column.DecimalsCount >= 0 && IsNumber(column.FieldType))
				e.CellStyle.Format = "N" + column.DecimalsCount;
			else if (column != null && (column.FieldType == QueryFieldType.Date || column.FieldType == QueryFieldType.DateOrBrankDate))
				e.CellStyle.Format = "yyyy-MM-dd";
			if (contents.Rows[e.RowIndex].Data is IUiGridGroupDescriptor)
			{
				// The bold font is made once and reused for every group cell.
				if (groupFont == null)
					groupFont = new Font(Control.Font, FontStyle.Bold);
				e.CellStyle.Font = groupFont;
				e.CellStyle.BackColor = SystemColors.Control;
				return;
			}
			// The row format applies first and the cell format over it, so a cell's colours win
			// where both set them.
			ApplyFormat(e.CellStyle, contents.GetRowFormat(contents.Rows[e.RowIndex].Data));
			if (contents.GetCellFormatDelegate != null)
				ApplyFormat(e.CellStyle, contents.GetCellFormat(new UiGridCell(contents.Rows[e.RowIndex], column, e.Value)));
		}

		private static void ApplyFormat(DataGridViewCellStyle style, CellFormat format)
		{
			// Only the parts a format sets are changed; the rest keep the style's values.
			if (format == null)
				return;
			if (format.Font != null)
				style.Font = format.Font;
			if (format.BackColor.HasValue)
				style.BackColor = format.BackColor.Value;
			if (format.ForeColor.HasValue)
				style.ForeColor = format.ForeColor.Value;
		}

		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the row header or a non-link column are ignored, and header rows give no
			// cell.
			IUiListColumn column = e.ColumnIndex >= 0 ? Control.Columns[e.ColumnIndex].Tag as IUiListColumn : null;
			if (column == null || !column.IsLink)
				return;
			UiGridCell cell = GetCell(e.ColumnIndex, e.RowIndex, Control[e.ColumnIndex, e.RowIndex].Value);
			if (cell != null)
				LinkClicked?.Invoke(cell);
		}

		private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header, temporary and out-of-range rows never pick.
			if (e.RowIndex < 0 || contents == null || e.RowIndex >= contents.Rows.Count)
				return;
			IUiListColumn column = e.ColumnIndex >= 0 ? Control.Columns[e.ColumnIndex].Tag as IUiListColumn : null;
			// A double click on an editable cell is left to edit it; read-only cells and the row
			// header pick the row.
			if (column != null && !Control.Columns[e.ColumnIndex].ReadOnly)
				return;
			RaisePick(contents.Rows[e.RowIndex]);
		}

		private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (contents == null || e.Button != MouseButtons.Left || e.ColumnIndex < 0)
				return;
			DataGridViewColumn column = Control.Columns[e.ColumnIndex];
			IUiListColumn item = column.Tag as IUiListColumn;
			if (item == null || !item.IsSortable)
				return;
			// The first click on a column sorts it ascending, the next descending, then ascending
			// again. The glyphs of all other columns are cleared, so a newly clicked column starts
			// ascending.
			bool descending = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending;
			foreach (DataGridViewColumn other in Control.Columns)
				other.HeaderCell.SortGlyphDirection = SortOrder.None;
			contents.SortBy(item, descending);
			column.HeaderCell.SortGlyphDirection = descending ? SortOrder.Descending : SortOrder.Ascending;
		}

		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			// Enter while not editing picks the row; suppressing the key keeps the grid from
			// moving to the next row.
			if (e.KeyCode == Keys.Enter && !Control.IsCurrentCellInEditMode && contents?.SelectedRow != null)
			{
				RaisePick(contents.SelectedRow);
				e.Handled = e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// A key typed on a cell whose column's edit control it opened goes into the control in place
		/// of the text the control shows, as the grid hands it on to its own editing control.
		/// </summary>
		private void OnGridKeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters such as Enter, Escape and Backspace stay with the grid. A text
			// box's text is selected before sending, so the typed character replaces it.
			if (editControl == null || char.IsControl(e.KeyChar))
				return;
			(editControl as TextBoxBase)?.SelectAll();
			Message message = Message.Create(editControl.Handle, 0x102 /* WM_CHAR */, (IntPtr)e.KeyChar, IntPtr.Zero);
			// WndProc is protected, so it is reached by reflection; the message goes straight into
			// the control as if typed.
			typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(editControl, new object[] { message });
			e.Handled = true;
		}

		private void RaisePick(UiGridDataRow row)
		{
			// The row is selected first, so handlers that read the selection see the picked
			// record.
			if (contents.SelectedRow != row)
				contents.SelectedRow = row;
			Pick?.Invoke(this, new PickEventArgs(row.Data));
		}
	}
}
