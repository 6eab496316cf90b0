using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls.ActionManager;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Base of every list: it lays out a header, a filter, the list control and a footer, loads
	/// the records into GridContents, and opens the record's edit form for new, edit, view, clone
	/// and delete. Subclasses give the records (GetData), the columns (InitializeComponent), the
	/// record behind a row (GetOrmEntityRow) and the controller and form of a record.
	/// </summary>
	public abstract class UiModelBaseListDescriptor : IUiModelListDescriptor, IUiModelMember
	{
		private UiGridBaseContents gridContents;
		private IUiContainer container;
		private IUiGridHeaderControl headerControl;
		private IUiGridHeaderControl filterControl;
		private IUiGridHeaderControl footerControl;
		private bool isInitialized;
		private bool isLoading;

		protected UiModelBaseListDescriptor()
		{
			Columns = new List<IUiListColumn>();
			CanCreateNewRecord = true;
			CanEditRecord = true;
			CanCloneRecord = true;
			CanDeleteRecord = true;
			CanViewRecord = true;
			CanReorderColumns = true;
			CanResizeColumns = true;
			CanDeleteRows = true;
			HasGridLines = true;
			IsActiveRowHighlightMode = true;
			EditType = ListEditType.Form;
			Behaviour = ListBehaviour.Grid;
			GroupTextAlignment = ContentAlignment.MiddleLeft;
		}

		public Factory Factory { get; private set; }

		/// <summary>
		/// The list control, made by GetControl.
		/// </summary>
		public IUiList Control { get; private set; }

		public IList<IUiListColumn> Columns { get; private set; }

		public UiGridBaseContents GridContents
		{
			get { return gridContents ?? (gridContents = CreateGridContents()); }
		}

		#region Settings
		public bool CanCreateNewRecord { get; set; }
		public bool CanEditRecord { get; set; }
		public bool CanCloneRecord { get; set; }
		public bool CanDeleteRecord { get; set; }
		public bool CanViewRecord { get; set; }
		public bool CanDeleteRows { get; set; }
		public bool CanReorderColumns { get; set; }
		public bool CanReorderRows { get; set; }
		public bool CanResizeColumns { get; set; }
		/// <summary>
		/// The list keeps an empty row at its end, where a new record is typed.
		/// </summary>
		public bool HasTemporaryItem { get; set; }

		/// <summary>
		/// How the list's control docks in its parent; None leaves it as made.
		/// </summary>
		public UiDockStyle UiDockStyle { get; set; }

		/// <summary>
		/// A record is made from the list's empty new-record row as soon as something is typed in it.
		/// </summary>
		public bool IsAutomaticNewRecordMode { get; set; } = true;

		/// <summary>
		/// The list's header shows its buttons small (image and text in a row).
		/// </summary>
		public bool AlwaysSmallRibbonButtons { get; set; }

		/// <summary>
		/// The list shows no row of column captions.
		/// </summary>
		public bool HideHeaderRow { get; set; }

		/// <summary>
		/// The caption the list's form shows; empty leaves the form's own.
		/// </summary>
		public virtual string FormCaption => null;
		public bool MustSelectNewRecordRow { get; set; }
		public bool IsEditFormModal { get; set; }
		public bool IsActiveRowHighlightMode { get; set; }
		public bool EnableMultipleRowsSelection { get; set; }
		public bool HasGridLines { get; set; }
		public bool HasQuickFilter { get; set; }
		public bool IsCellSelectionMode { get; set; }
		public bool IsEditMode { get; set; }
		public bool IsReadOnly { get; set; }
		/// <summary>
		/// Edit forms of the list save their record to the database; when false, the edit only
		/// changes the record (its owner saves it).
		/// </summary>
		public bool IsDatabaseRowEditMode { get; set; } = true;
		private bool IsListReadOnly => IsReadOnly || Behaviour == ListBehaviour.ReadOnly;
		public bool WordWrap { get; set; }
		public bool FullRowSelect { get; set; }
		public bool AllwaysShowLinks { get; set; }
		public bool MustSpecifyEditableColumns { get; set; }
		public bool PerformPickAfterQuickSearchFoundOnly1Record { get; set; }
		public bool IsWaitingForUpdate { get; set; }
		/// <summary>
		/// The list is as high as its rows.
		/// </summary>
		public bool AutoHeight { get; set; }
		/// <summary>
		/// The list takes the focus after each load.
		/// </summary>
		public bool FocusAfterUpdate { get; set; }
		/// <summary>
		/// The list loads its records on a worker thread.
		/// </summary>
		public bool IsParallelQuery { get; set; }
		public ContentAlignment GroupTextAlignment { get; set; }
		public ListBehaviour Behaviour { get; set; }
		public virtual ListEditType EditType { get; set; }
		public virtual bool HasGroups { get { return false; } }
		public ChooseModeBehavior ChooseMode { get; set; }

		/// <summary>
		/// Picking a row chooses it (RecordChooseEvent) instead of opening its edit form.
		/// </summary>
		public bool IsChooseMode { get; set; }

		public virtual string DefaultFilter { get; set; }
		public virtual string DefaultOrder { get; set; }

		/// <summary>
		/// The picker the list was opened from, if any.
		/// </summary>
		public UiModelPickerDescriptor PickerDescriptor { get; set; }

		/// <summary>
		/// Gives the record a new row starts from; null or a null result uses GetNewOrmEntityRow.
		/// </summary>
		public Func<OrmEntityRowCore> NewRecordGetter { get; set; }

		/// <summary>
		/// The record whose edit form is open, and the operation it was opened for.
		/// </summary>
		public OrmEntityRowCore CurrentEditRow { get; protected set; }
		protected IUiModelController CurrentController { get; private set; }
		/// <summary>
		/// Whether the record of the edit form that closed last was saved.
		/// </summary>
		protected bool IsCurrentEditSaved => CurrentController != null && CurrentController.IsSaveActionSuccess;
		public UiGridEditOperationType CurrentOperationType { get; protected set; }
		#endregion

		#region Events
		/// <summary>
		/// An edit form of the list closed after its record was saved.
		/// </summary>
		public event Action<IUiForm> EditModeFinished;

		/// <summary>
		/// A record of the list was deleted (the record is given).
		/// </summary>
		public event Action<object> DeleteEvent;

		/// <summary>
		/// A record edited from the list was saved (the record is given).
		/// </summary>
		public event Action<object> SaveEvent;

		/// <summary>
		/// The list control got the focus.
		/// </summary>
		public event EventHandler ControlGotFocus;
		public event Action ListDataLoadFinished;
		public event EventHandler LoadSettingsEvent;
		/// <summary>
		/// Rows were chosen in choose mode; ChosenRecords holds them.
		/// </summary>
		public event EventHandler RecordChooseEvent;
		/// <summary>
		/// An edit form of the list was made and is about to show.
		/// </summary>
		public event Action<IUiForm> EditModeStarted;
		/// <summary>
		/// The user asked to leave the list (Escape).
		/// </summary>
		public event EventHandler DescriptorExitRequestEvent;
		#endregion

		/// <summary>
		/// The records of the rows chosen last, for lists of DataRows.
		/// </summary>
		/// <summary>
		/// The query the list shows the result of; null for lists of a collection.
		/// </summary>
		public virtual Query.QueryEngineCore GetQueryEngine()
		{
			return null;
		}

		/// <summary>
		/// The record of a result row, read for viewing.
		/// </summary>
		public OrmEntityRowCore GetOrmEntityRow(object row)
		{
			return GetOrmEntityRow(UiGridEditOperationType.Readonly, row, null);
		}

		public List<DataRow> ChosenRecords
		{
			get { return GetSelectedRows().OfType<DataRow>().ToList(); }
		}

		public virtual void Initialize(Factory factory)
		{
			Factory = factory;
			if (isInitialized)
				return;
			isInitialized = true;
			InitializeComponent();
			AfterInitializeComponent();
			ApplySettingsToContents();
		}

		/// <summary>
		/// Defines the columns and the settings of the list.
		/// </summary>
		protected virtual void InitializeComponent()
		{
		}

		protected virtual void AfterInitializeComponent()
		{
		}

		protected virtual UiGridBaseContents GetGridContentsObject()
		{
			return new UiGridBaseContents();
		}

		private UiGridBaseContents CreateGridContents()
		{
			UiGridBaseContents contents = GetGridContentsObject();
			contents.Columns = Columns;
			contents.NewRecordRequest += (sender, e) => OnNewRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Add, contents));
			contents.EditRecordRequest += (sender, e) => OnEditRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Edit, contents, contents.SelectedRow));
			contents.RowChanged += (index, row) => ListItemUpdated(index, row);
			return contents;
		}

		private void ApplySettingsToContents()
		{
			GridContents.Columns = Columns;
			GridContents.Behaviour = Behaviour;
			GridContents.CanCreateNewRecord = CanCreateNewRecord;
			GridContents.CanEditRecord = CanEditRecord;
			GridContents.CanCloneRecord = CanCloneRecord;
			GridContents.CanDeleteRecord = CanDeleteRecord;
			GridContents.EnableMultipleRowsSelection = EnableMultipleRowsSelection || ChooseMode == ChooseModeBehavior.Multiple
				|| ChooseMode == ChooseModeBehavior.Multiselect || ChooseMode == ChooseModeBehavior.UiCheckbox;
			GridContents.IsEditMode = IsEditMode;
			if (!HasGridLines)
				GridContents.HasGridLines = false;
			if (HideHeaderRow)
				GridContents.HideHeaderRow = true;
			GridContents.GetRowFormatDelegate = item => GetRowFormat(item);
		}

		#region Control
		/// <summary>
		/// Lays out the header, filter, quick filter, list and footer in a panel and loads the
		/// records.
		/// </summary>
		public virtual IUiControl GetControl()
		{
			return GetControl(() => Factory.UserInterface.Containers.Panel);
		}

		/// <summary>
		/// As GetControl(), with the container the parts are laid out in made by getUiContainer.
		/// </summary>
		protected virtual IUiControl GetControl(CreateUiContainerDelegate getUiContainer)
		{
			if (container != null)
				return container;
			if (Factory == null)
				throw new InvalidOperationException("Initialize(factory) must be called before GetControl().");
			ApplySettingsToContents();

			container = getUiContainer();
			// The list's control answers to its descriptor (Model), as a picker's and a form's do.
			container.Model = this;
			if (UiDockStyle != UiDockStyle.None)
				container.UiDockStyle = UiDockStyle;
			container.AutoSize = false;
			container.SuspendLayout();

			Control = GetListControl();
			if (Control is UiGridList itemForms && itemForms.ShowsItemForms)
				itemForms.RowControlGetter = row => GetItemDataContainer(row, null);
			Control.Contents = GridContents;
			// A list that fits its rows fits again once the grid shows them (a load while drawing
			// is suspended shows them later).
			GridContents.ListUpdated += (sender, e) => { if (AutoHeight) FitHeightToRows(); };
			Control.CanReorderColumns = CanReorderColumns;
			if (!CanResizeColumns)
				Control.CanResizeColumns = false;
			Control.WordWrap = WordWrap;
			// A list edited in its cells takes input in each of its columns not marked read only.
			if (EditType == ListEditType.EditableCells)
				foreach (var column in Columns.Where(item => !item.IsReadOnly))
					column.IsEditable = true;
			Control.ReadOnly = IsListReadOnly || !IsEditableInCells;
			Control.UiDockStyle = UiDockStyle.DockFill;
			Control.Pick += OnPick;
			Control.KeyPressed += (sender, e) => OnKeyPressed(sender, e);
			Control.CellEditStarted += cell => OnCellDirectEditStarted(cell);
			Control.CellEdited += cell =>
			{
				OnCellDirectEdit(cell);
				OnCellDirectEditEnded(cell);
			};
			Control.LinkClicked += cell => OnLinkClick(cell);
			Control.Enter += (sender, e) => ControlGotFocus?.Invoke(this, e);
			container.AddControl(Control);

			// Lists opened to pick from (a picker's list, a modal pick list) get the picker's header
			// and filter; lists that choose records keep their own header.
			bool isPicker = PickerDescriptor != null || Behaviour == ListBehaviour.PickList || Behaviour == ListBehaviour.Modal || Behaviour == ListBehaviour.ControlPicker;
			filterControl = isPicker ? GetPickerFilterControl() : GetGridFilterControl();
			AddStrip(filterControl, UiDockStyle.Top);
			IUiControl quickFilter = HasQuickFilter ? GetQuickFilterControl() : null;
			if (quickFilter != null)
			{
				quickFilter.UiDockStyle = UiDockStyle.Top;
				container.AddControl(quickFilter);
			}
			headerControl = isPicker ? GetPickerHeaderControl() : GetGridHeaderControl();
			AddStrip(headerControl, UiDockStyle.Top);
			footerControl = GetGridFooterControl();
			AddStrip(footerControl, UiDockStyle.Bottom);
			IUiContainer status = GetStatusControl();
			if (status != null)
			{
				status.UiDockStyle = UiDockStyle.Bottom;
				container.AddControl(status);
			}
			container.ResumeLayout();

			RegisterEvents();
			if (FendezoApplication.EnvironmentCore != null)
			{
				FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged += OnEnvironmentDataChanged;
				Control.Disposed += (sender, e) => FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged -= OnEnvironmentDataChanged;
			}
			PerformListDataLoad();
			return container;
		}

		private bool IsEditableInCells
		{
			get
			{
				return EditType == ListEditType.EditableCells || EditType == ListEditType.CellsEditable || EditType == ListEditType.MultipleCells
					|| EditType == ListEditType.CellEdit || EditType == ListEditType.InCell || EditType == ListEditType.Inline
					|| EditType == ListEditType.FullInlineEditing || EditType == ListEditType.Dynamic || EditType == ListEditType.TableCellsAndDataForm
					|| Columns.Any(item => item.IsEditable);
			}
		}

		private void AddStrip(IUiGridHeaderControl strip, UiDockStyle dock)
		{
			if (strip == null)
				return;
			strip.UiDockStyle = dock;
			strip.NewRecordClick += (sender, e) => OnNewRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Add, GridContents));
			strip.CloneRecordClick += (sender, e) => OnCloneRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Clone, GridContents, GridContents.SelectedRow));
			strip.EditRecordClick += (sender, e) => OnEditRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Edit, GridContents, GridContents.SelectedRow));
			strip.DeleteRecordClick += (sender, e) => OnDeleteRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Delete, GridContents, GridContents.SelectedRow));
			strip.RefreshClick += (sender, e) => OnRefreshData(sender, e);
			strip.ChooseClick += (sender, e) => PerformChoose();
			strip.CloseClick += (sender, e) => (Control?.GetRootContainer() as IUiForm)?.UiClose();
			strip.SearchTextChanged += (sender, text) => GridContents.QuickSearchText = text;
			container.AddControl(strip);
		}

		protected virtual IUiList GetListControl()
		{
			return Factory.UserInterface.Lists.EditableList;
		}

		protected virtual IUiGridHeaderControl GetGridHeaderControl()
		{
			IUiGridHeaderControl result = Factory.UserInterface.Lists.GridHeaderControl;
			result.ToolbarControls = QueryToolbarControls.Caption | QueryToolbarControls.Refresh | RecordCommands;
			if (AlwaysSmallRibbonButtons && result is FormHeaderUserControl header)
				header.AlwaysShowSmallButtons = true;
			return result;
		}

		/// <summary>
		/// The header's buttons of the commands the list allows: new, clone, edit and delete.
		/// </summary>
		protected QueryToolbarControls RecordCommands
		{
			get
			{
				QueryToolbarControls controls = QueryToolbarControls.None;
				if (CanCreateNewRecord)
					controls |= QueryToolbarControls.New;
				if (CanCloneRecord)
					controls |= QueryToolbarControls.Clone;
				if (CanEditRecord)
					controls |= QueryToolbarControls.Edit;
				if (CanDeleteRecord)
					controls |= QueryToolbarControls.Delete;
				return controls;
			}
		}

		protected virtual IUiGridHeaderControl GetGridFooterControl()
		{
			return null;
		}

		protected virtual IUiGridHeaderControl GetGridFilterControl()
		{
			return null;
		}

		protected virtual IUiGridHeaderControl GetPickerHeaderControl()
		{
			IUiGridHeaderControl result = Factory.UserInterface.Lists.GridHeaderControl;
			result.ToolbarControls = QueryToolbarControls.Caption | QueryToolbarControls.ChooseButton;
			return result;
		}

		protected virtual IUiGridHeaderControl GetPickerFilterControl()
		{
			return GetGridFilterControl();
		}

		protected virtual IUiControl GetQuickFilterControl()
		{
			IUiDataLoader quickSearch = Factory.UserInterface.Lists.QuickSearch;
			quickSearch.LoadData += (sender, e) => PerformRefreshData();
			quickSearch.SetBinding(GridContents, "QuickSearchText");
			GridContents.SearchTextChanged += (sender, e) => quickSearch.UpdateBinding();
			GridContents.FocusQuickFind += (sender, e) => quickSearch.Focus();
			return quickSearch;
		}

		protected virtual IUiContainer GetStatusControl()
		{
			return null;
		}

		/// <summary>
		/// The format of the row of a record; the list's own font and colours by default.
		/// </summary>
		protected virtual CellFormat GetRowFormat(object item)
		{
			return new CellFormat(Control?.Font ?? SystemFonts.DefaultFont, null, null);
		}

		protected virtual void RegisterEvents()
		{
		}

		protected virtual void UnregisterEvents()
		{
		}
		#endregion

		#region Data
		/// <summary>
		/// The records the list shows.
		/// </summary>
		public abstract IEnumerable GetData();

		/// <summary>
		/// Reads the records again and shows them, keeping the selected record selected.
		/// </summary>
		public virtual void PerformListDataLoad()
		{
			if (isLoading)
				return;
			isLoading = true;
			try
			{
				BeforeListDataLoadStart();
				LoadSettingsEvent?.Invoke(this, EventArgs.Empty);
				object selected = GridContents.SelectedRow?.Data;
				BeforeListViewUpdate();
				GridContents.SetData(GetData());
				if (selected != null)
					GridContents.SelectDataRow(selected);
				if (GridContents.SelectedRow == null && !GridContents.IgnoreSetSelectedRow)
					SetDefaultRow();
				AfterListViewUpdate();
				if (AutoHeight)
					FitHeightToRows();
				if (FocusAfterUpdate)
					Control?.Focus();
				IsWaitingForUpdate = false;
			}
			finally
			{
				isLoading = false;
			}
			AfterListDataLoad();
			ListDataLoadFinished?.Invoke();
		}

		public virtual void PerformRefreshData()
		{
			PerformListDataLoad();
			GridContents.PerformNotifySummaryUpdated();
		}

		protected virtual void OnRefreshData(object sender, EventArgs e)
		{
			PerformRefreshData();
		}

		private void FitHeightToRows()
		{
			if (container == null || Control == null)
				return;
			int height = Control.GetRowsHeight() + 2;
			foreach (IUiControl strip in new IUiControl[] { headerControl, filterControl, footerControl })
			{
				if (strip != null && strip.Visible)
					height += strip.Height;
			}
			container.Height = height;
			// A container that sizes itself (AutoSize) keeps the height too.
			container.MinimumSize = new Size(0, height);
		}

		protected virtual void SetDefaultRow()
		{
			GridContents.SelectDefaultRow();
		}

		protected virtual void BeforeListDataLoadStart()
		{
		}

		protected virtual void BeforeListViewUpdate()
		{
		}

		protected virtual void AfterListViewUpdate()
		{
		}

		protected virtual void AfterListDataLoad()
		{
		}

		protected virtual void ListItemUpdated(int index, UiGridRow sender)
		{
		}

		/// <summary>
		/// The records of the selected rows; in choose mode with a single selection the selected
		/// row's record.
		/// </summary>
		public List<object> GetSelectedRows()
		{
			return GridContents.GetSelectedRows().Select(item => item.Data).ToList();
		}

		/// <summary>
		/// Whether a change of the record (of the given type and identity) made elsewhere must
		/// reload the list.
		/// </summary>
		protected virtual bool MustExecuteDataChange(Type type, object identity)
		{
			return true;
		}

		public virtual bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
		{
			return row != null && MustExecuteDataChange(row.GetType(), row.Identity);
		}

		/// <summary>
		/// A record was changed elsewhere: the list reloads when the change concerns it.
		/// </summary>
		private void OnEnvironmentDataChanged(DataChangeEventArgs args)
		{
			if (Control == null || Control.IsDisposed)
				return;
			OnDataChange(args);
		}

		/// <summary>
		/// Every change reaches the list here; the list reloads for the changes it shows (a list may
		/// take other changes before it asks the base, as the trader register takes trader log ones).
		/// </summary>
		protected virtual void OnDataChange(DataChangeEventArgs args)
		{
			OrmEntityRowCore row = args.IdentityObject as OrmEntityRowCore;
			bool mustExecute = row != null ? MustExecuteDataChangeByRowData(row) : MustExecuteDataChange(args.Type, args.Identity);
			if (mustExecute)
				PerformRefreshData();
		}

		public virtual void DefineDefaultFilter(ParametersDictionary queryParameters)
		{
		}

		/// <summary>
		/// Applies DefaultFilter and DefaultOrder to the list.
		/// </summary>
		public void DefineDefaultFilter()
		{
			DefineDefaultFilter(null);
		}
		#endregion

		#region Editing
		/// <summary>
		/// The record behind a row's data, loaded for the operation; for a new row a new record.
		/// </summary>
		protected virtual OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
		{
			return GetOrmEntityRow(uiGridEditOperationType, data, null);
		}

		/// <summary>
		/// The record behind a row's data; setAdditionalValuesFunction sets values of the record
		/// when it is read or made.
		/// </summary>
		protected abstract OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction);

		/// <summary>
		/// The operation the record of a new row is asked for with.
		/// </summary>
		protected virtual UiGridEditOperationType NewRecordOperationType => UiGridEditOperationType.Add;

		protected static bool IsNewOperation(UiGridEditOperationType operationType)
		{
			return operationType == UiGridEditOperationType.New || operationType == UiGridEditOperationType.Insert
				|| operationType == UiGridEditOperationType.Add || operationType == UiGridEditOperationType.AddNew;
		}

		protected virtual OrmEntityRowCore GetOrmEntityRowByIdentity(object identity)
		{
			return null;
		}

		protected virtual OrmEntityRowCore GetNewOrmEntityRow()
		{
			return null;
		}

		protected virtual void SetNewRowValues(OrmEntityRowCore newRecord)
		{
		}

		/// <summary>
		/// The controller of a record; lists that open records override it.
		/// </summary>
		protected virtual IUiModelController GetController(IOrmDataRow dataEngine)
		{
			return null;
		}

		public virtual IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
		{
			return null;
		}

		protected virtual IUiModelDescriptor GetPreviewUiModelDescriptor(IUiModelController controller)
		{
			return GetEditUiModelDescriptor(controller);
		}

		/// <summary>
		/// The preview descriptor of a row's record, read for viewing.
		/// </summary>
		public IUiModelDescriptor GetPreviewDescriptor(object data)
		{
			OrmEntityRowCore row = GetOrmEntityRow(UiGridEditOperationType.View, data);
			IUiModelController controller = row == null ? null : GetController(row);
			return controller == null ? null : GetPreviewUiModelDescriptor(controller);
		}

		/// <summary>
		/// The edit form of a record; the default shows the record's edit descriptor in a simple
		/// edit form.
		/// </summary>
		protected virtual UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
		{
			IUiModelDescriptor descriptor = GetEditUiModelDescriptor(controller);
			// A list edited by its columns (On_Coulumn_Click, EditAndView, FormAndFastEdit) edits a record in its columns' controls too.
			if (descriptor == null && (EditType == ListEditType.Zoom || EditType == ListEditType.On_Coulumn_Click || EditType == ListEditType.EditAndView || EditType == ListEditType.FormAndFastEdit))
			{
				descriptor = new ZoomUiModelDescriptor(controller, columns);
				descriptor.Initialize(Factory);
			}
			if (descriptor == null)
				return null;
			ListEditUiModelForm form = new ListEditUiModelForm(descriptor);
			form.Initialize(controller, false);
			return form;
		}

		/// <summary>
		/// A zoomed row's record: the control of each column's member, one a line, captioned with
		/// its column's caption where its controller gave it none (controls made for the cells).
		/// </summary>
		private class ZoomUiModelDescriptor : UiModelDescriptor<IUiModelController>
		{
			private readonly IList<IUiListColumn> columns;

			public ZoomUiModelDescriptor(IUiModelController controller, IList<IUiListColumn> columns) : base(controller)
			{
				this.columns = columns;
			}

			protected override void InitializeComponents()
			{
				foreach (IUiListColumn column in columns)
				{
					IUiModelControl control = Controller.GetModelControlByDataSource(column.DataSource);
					if (control != null && !control.HasCaption)
					{
						control.Caption = column.Caption;
						control.HasCaption = true;
					}
					Add(control).Add(new UiModelNextLine());
				}
			}
		}

		/// <summary>
		/// The edit form GetUiModelForm makes around a record's edit descriptor.
		/// </summary>
		private class ListEditUiModelForm : UiModelSimpleEditForm
		{
			private readonly IUiModelDescriptor descriptor;

			public ListEditUiModelForm(IUiModelDescriptor descriptor)
			{
				this.descriptor = descriptor;
			}

			protected override IUiModelDescriptor GetDataDescriptor()
			{
				return descriptor;
			}
		}

		/// <summary>
		/// The container showing the record of a row in a form: the descriptor the getter gives
		/// for the record's controller.
		/// </summary>
		protected virtual IUiControl GetItemDataContainer(UiGridDataRow row, UiModelDescriptorGetter uiModelDescriptorGetter)
		{
			OrmEntityRowCore record = row?.Data as OrmEntityRowCore ?? GetOrmEntityRow(UiGridEditOperationType.Edit, row?.Data);
			IUiModelController controller = record == null ? null : GetController(record);
			IUiModelDescriptor descriptor = controller == null ? null : (uiModelDescriptorGetter ?? GetEditUiModelDescriptor)(controller);
			if (descriptor == null)
				return null;
			if (descriptor.Factory == null)
				descriptor.Initialize(Factory);
			return descriptor.GetControl();
		}

		protected virtual IUiForm GetEditFormControl(UiModelForm uiModel, IUiModelController controller)
		{
			return uiModel.GetControl() as IUiForm;
		}

		protected virtual void ConfigureEditForm(IUiForm editForm, Rectangle rectangle)
		{
			editForm.AdjustLocationByControlRectangle(rectangle);
		}

		protected virtual void OnEditFormClosed(object sender, EventArgs e)
		{
			OrmEntityRowCore row = CurrentEditRow;
			OnEditEnd(row);
			// OnEditEnd() tells the lists an edit ended with a save (they chain the next add on it).
			if (IsCurrentEditSaved)
				OnEditEnd();
			if (CurrentController?.IsSaveActionSuccess == true)
				SaveEvent?.Invoke(row);
			if (sender is IUiForm form)
				EditModeFinished?.Invoke(form);
			PerformRefreshData();
			if (row != null && (IsNewOperation(CurrentOperationType) || CurrentOperationType == UiGridEditOperationType.Clone) && MustSelectNewRecordRow)
				GridContents.SelectDataRow(row);
		}

		protected virtual void OnEditEnd(OrmEntityRowCore row)
		{
		}

		protected virtual void OnEditEnd()
		{
		}

		/// <summary>
		/// Opens the edit form of the row's record for the operation (a new record for new, insert
		/// and clone).
		/// </summary>
		protected virtual void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
		{
			OrmEntityRowCore row;
			if (IsNewOperation(uiGridEditOperationType))
			{
				row = NewRecordGetter?.Invoke() ?? GetOrmEntityRow(NewRecordOperationType, null);
				if (row == null)
					return;
				SetNewRowValues(row);
			}
			else if (uiGridEditOperationType == UiGridEditOperationType.Clone)
			{
				OrmEntityRowCore source = GetOrmEntityRow(UiGridEditOperationType.Readonly, data);
				if (source == null)
					return;
				row = NewRecordGetter?.Invoke() ?? GetOrmEntityRow(NewRecordOperationType, null);
				if (row == null)
					return;
				row.FillFrom(source);
				row.IsNew = true;
				SetNewRowValues(row);
			}
			else
			{
				if (data == null)
					return;
				row = GetOrmEntityRow(uiGridEditOperationType, data);
			}
			if (row == null)
				return;

			CurrentEditRow = row;
			CurrentOperationType = uiGridEditOperationType;
			IUiModelController controller = GetController(row);
			if (controller == null)
				return;
			CurrentController = controller;
			if (!IsDatabaseRowEditMode)
				controller.IsDatabaseRowEditMode = false;
			Rectangle rectangle = e?.Rectangle ?? GridContents.SelectedRowRectangle;
			UiModelForm uiModelForm = GetUiModelForm(controller, rectangle, Columns);
			if (uiModelForm == null)
			{
				// A list edited in its cells without a record form takes a new record in its empty row.
				if (IsNewOperation(uiGridEditOperationType))
					SelectNewRecordRow();
				return;
			}
			IUiForm editForm = GetEditFormControl(uiModelForm, controller);
			if (editForm == null)
				return;
			ConfigureEditForm(editForm, rectangle);
			editForm.UiClosed += OnEditFormClosed;
			EditModeStarted?.Invoke(editForm);
			if (IsEditFormModal)
				editForm.UiShowDialog();
			else
				editForm.UiShow();
		}

		/// <summary>
		/// Makes the first editable cell of the list's empty row current, where typing makes a new record.
		/// </summary>
		private void SelectNewRecordRow()
		{
			int column = Columns.IndexOf(Columns.FirstOrDefault(item => item.IsEditable && !item.IsReadOnly));
			if (Control == null || GridContents.TemporaryRowDataGetter == null || column < 0)
				return;
			Control.ActiveCell = new Point(column, GridContents.Rows.Count);
			Control.Focus();
		}

		public virtual void OnNewRecord(object sender, UiGridEditEventArgs e)
		{
			if (!CanCreateNewRecord || IsListReadOnly)
				return;
			UiGridEditOperationType operationType = e != null && IsNewOperation(e.OperationType) ? e.OperationType : UiGridEditOperationType.Add;
			EditData(operationType, e?.Data?.Data ?? GridContents.SelectedRow?.Data, e);
		}

		public virtual void OnCloneRecord(object sender, UiGridEditEventArgs e)
		{
			object data = e?.Data?.Data ?? GridContents.SelectedRow?.Data;
			if (!CanCloneRecord || IsListReadOnly || data == null)
				return;
			EditData(UiGridEditOperationType.Clone, data, e);
		}

		public virtual void OnEditRecord(object sender, UiGridEditEventArgs e)
		{
			object data = e?.Data?.Data ?? GridContents.SelectedRow?.Data;
			if (data == null)
				return;
			if (CanEditRecord && !IsListReadOnly)
				EditData(UiGridEditOperationType.Edit, data, e);
			else if (CanViewRecord)
				EditData(UiGridEditOperationType.View, data, e);
		}

		/// <summary>
		/// Deletes the selected rows' records after the user confirms.
		/// </summary>
		protected virtual void OnDeleteRecord(object sender, UiGridEditEventArgs e)
		{
			if (!CanDeleteRecord || IsListReadOnly)
				return;
			List<object> data = e?.DataRows != null && e.DataRows.Count > 0 ? e.DataRows.Select(item => item.Data).ToList() : GetSelectedRows();
			if (data.Count == 0)
				return;
			DeleteData(UiGridEditOperationType.Delete, data, e?.Rectangle ?? GridContents.SelectedRowRectangle, true);
		}

		protected virtual void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
		{
			List<object> items = data is IEnumerable list && !(data is string) && !(data is DataRow) && !(data is OrmEntityRowCore) ? list.Cast<object>().ToList() : new List<object> { data };
			if (items.Count == 0)
				return;
			if (showDeleteWarning && UiWarnBox.Show(LangSys.GetString("ArNoresitePasalintiPazymetusIrasus", items.Count), LangSys.GetString("Taipne"),
				LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) != (int)UiButtonId.Yes)
				return;
			foreach (object item in items)
			{
				OrmEntityRowCore row = GetOrmEntityRow(uiGridEditOperationType, item);
				if (row == null)
					continue;
				PerformDeleteData(row);
				OnDeleteData(row);
				DeleteEvent?.Invoke(row);
			}
			AfterDeleteSelectedRecords();
			PerformRefreshData();
		}

		protected virtual void PerformDeleteData(OrmEntityRowCore item)
		{
			item.Delete();
		}

		protected virtual void OnDeleteData(OrmEntityRowCore row)
		{
		}

		protected virtual void AfterDeleteSelectedRecords()
		{
		}
		#endregion

		#region Cells and keys
		protected virtual void OnKeyPressed(object sender, EventArgs e)
		{
			KeyPressedEventArgs keyArgs = e as KeyPressedEventArgs;
			if (keyArgs == null)
				return;
			if (keyArgs.KeyPressedChar == "Insert")
				OnNewRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Add, GridContents));
			else if (keyArgs.KeyPressedChar == "Delete" && CanDeleteRows)
				OnDeleteRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Delete, GridContents, GridContents.SelectedRow));
			else if (keyArgs.KeyPressedChar == "F5")
				PerformRefreshData();
			else if (keyArgs.KeyPressedChar == "Escape" && DescriptorExitRequestEvent != null)
			{
				keyArgs.Handled = true;
				DescriptorExitRequestEvent(this, EventArgs.Empty);
			}
			else if (keyArgs.Control && keyArgs.KeyPressedChar == "C")
				CopyValueToClipboard();
			else if (keyArgs.Control && keyArgs.KeyPressedChar == "F")
				GridContents.PerformFocusQuickFind();
		}

		/// <summary>
		/// Copies the selected cell's value.
		/// </summary>
		protected virtual void CopyValueToClipboard()
		{
			IUiListColumn column = GridContents.SelectedColumn;
			object data = GridContents.SelectedRow?.Data;
			if (column == null || data == null)
				return;
			object value = UiGridBaseContents.GetCellValue(data, column.DataSource);
			Factory.Functions.SetClipboardText(value?.ToString() ?? "");
		}

		protected virtual void OnCellDirectEditStarted(UiGridCell item)
		{
		}

		/// <summary>
		/// A cell was edited in place: its value is written into the row's record.
		/// </summary>
		protected virtual void OnCellDirectEdit(UiGridCell item)
		{
			object data = (item?.Row as UiGridDataRow)?.Data;
			// Cells edited with the column's own control were written by its binding.
			if (data == null || item.Column == null || item.Column.EditControlGetter != null)
				return;
			UiGridBaseContents.SetCellValue(data, item.Column.DataSource, item.CellValue);
		}

		protected virtual void OnCellDirectEditEnded(UiGridCell item)
		{
		}

		protected virtual void OnLinkClick(UiGridCell cell)
		{
			cell?.Column?.LinkAction?.Invoke(cell.Column, (cell.Row as UiGridDataRow)?.Data);
		}

		/// <summary>
		/// A row was picked (double click or Enter): chosen in choose mode or when its records are
		/// edited by hiding the list (the SVS lines picker), otherwise opened.
		/// </summary>
		private void OnPick(object sender, PickEventArgs e)
		{
			if (e.Cancel)
				return;
			if (IsChooseMode || Behaviour == ListBehaviour.ChooseRecord || PickerDescriptor != null || EditType == ListEditType.Hide)
				PerformChoose();
			else if (e.SelectedRow != null)
				OnEditRecord(this, new UiGridEditEventArgs(UiGridEditOperationType.Edit, GridContents, GridContents.GetRowByData(e.SelectedRow)));
		}

		protected void PerformChoose()
		{
			if (GridContents.SelectedRow == null)
				return;
			PickerDescriptor?.LoadSelectedObject(GridContents.SelectedRow.Data);
			RecordChooseEvent?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void SetRecordStatusFlag(UiGridDataRow row, RecordStatusFlags flags, bool isTrue)
		{
			if (row == null)
				return;
			row.StatusFlags = isTrue ? row.StatusFlags | flags : row.StatusFlags & ~flags;
			GridContents.UpdateRow(row, true);
		}

		protected virtual RecordStatusFlags GetRecordStatusFlags(UiGridDataRow row)
		{
			return row?.StatusFlags ?? RecordStatusFlags.None;
		}
		#endregion

		#region Form
		public virtual void OnFormShown()
		{
			Control?.Focus();
		}

		public virtual void OnCloseAction()
		{
			UnregisterEvents();
			if (FendezoApplication.EnvironmentCore != null)
				FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged -= OnEnvironmentDataChanged;
		}

		/// <summary>
		/// Asks the form showing the list to close.
		/// </summary>
		public event EventHandler CloseFormEvent;

		protected void CloseForm(object sender, EventArgs e)
		{
			CloseFormEvent?.Invoke(sender, e);
		}

		/// <summary>
		/// Drops the descriptor's event subscriptions, as closing its form does.
		/// </summary>
		public virtual void Dispose()
		{
			UnregisterEvents();
			if (FendezoApplication.EnvironmentCore != null)
				FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged -= OnEnvironmentDataChanged;
		}
		#endregion
	}
}
