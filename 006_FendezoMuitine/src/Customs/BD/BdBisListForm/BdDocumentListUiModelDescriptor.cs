using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// Bazinė muitinės dokumento/duomenų bazės objekto valdymo saraso klasė.
    /// </summary>
    /// <typeparam name="T">Type Document.</typeparam>
    public abstract class BdDocumentListUiModelDescriptor<T> : UiModelListDescriptor<T>, IMuitineControlsFactoryHolder
    where T : Fendezo.Muitine.Core.Document.DocumentGroup, new()
    {
        /// <summary>
        /// Sukūria naują klasės egzempliorių, skiriant įrašų sąrašą data source.
        /// </summary>
        /// <param name="list">The data source.</param>

        public BdDocumentListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list, Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null)
          : base(list)
        {
            this.document = document;
            this.descriptorGetter = descriptorGetter;
            EnableMultipleRowsSelection = true;
            ChooseMode = ChooseModeBehavior.RowSelection;
            EnableSorting = true;
            // Setting EditType runs the property setter below, so PreAllocated also turns on a
            // temporary item and new-row selection.
            EditType = ListEditType.PreAllocated;
        }

        private readonly Func<IUiModelController, IUiModelDescriptor> descriptorGetter;
        private readonly DocumentGroup document;

		public bool ClearEmptyRecordsOnFormClose { get; set; } = false;

		private IMuitineControlsFactory controlsFactory = null;

		/// <summary>
		/// Valdiklių fabrikas.
		/// </summary>
		public IMuitineControlsFactory ControlsFactory { get => controlsFactory; set => controlsFactory = value; }

		/// <summary>
		/// Sukuria naują įrašą.
		/// </summary>
		protected abstract OrmEntityRowCore GetNewOrmEntityRow();
		
		protected DocumentGroup Document => document;
		/// <inheritdoc />
		public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            // Edit mode follows the document's CanSave; if the document is not a BDDocument, the
            // list stays editable.
            IsEditMode = (Document.Document as BDDocument)?.CanSave ?? true;
            IsDatabaseRowEditMode = false;
            GridContents.SelectedBackColor = Color.FromArgb(50, Fendezo.Klevas.Core.Application.UiSystem.Instance.Factory.UserInterface.HighlightColor);

        }
        protected abstract MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter);

        System.Drawing.Rectangle lastRectangle = new System.Drawing.Rectangle();

        /// <summary>
        /// The rectangle is kept so the edit form can be repositioned by it once loaded.
        /// </summary>
        protected override void ConfigureEditForm(IUiForm editForm, System.Drawing.Rectangle rectangle)
        {
            lastRectangle = rectangle;
            base.ConfigureEditForm(editForm, rectangle);
            editForm.AutoCenter = false;
            editForm.Location = rectangle.Location;
        }

        protected override IUiGridHeaderControl GetGridFooterControl() => Factory.UserInterface.Lists.GridWithoutQueryFooterControl;

        /// <inheritdoc />
        protected override void AfterListDataLoad()
        {
            base.AfterListDataLoad();
            GridContents.PerformNotifySummaryUpdated();
        }

        /// <summary>
        /// A new row (the empty row's too) is made for an insert, as GetOrmEntityRow makes them.
        /// </summary>
        protected override UiGridEditOperationType NewRecordOperationType => UiGridEditOperationType.Insert;

        /// <inheritdoc />
        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            // Only inserts get a new row with the next sequence number; other operations edit the
            // row passed in.
            if (uiGridEditOperationType == UiGridEditOperationType.Insert)
            {
                OrmEntityRowCore row = GetNewOrmEntityRow();
                SetNewRowValues(row);
                return row;
            }

            return data as OrmEntityRowCore;
        }

        /// <inheritdoc />
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            // With a descriptor getter, the subclass form is used and placed after it loads;
            // without one, the base builds a generic form.
            if (descriptorGetter != null)
            {
                // Bus sukonfigūruota naudojant specialią formos modelio valdiklio procedūrą
                MuitineEditForm editForm = GetFormModel(descriptorGetter);

                editForm.Initialize(controller, false);
                editForm.AfterFormLoad += OnAfterEditFormLoad;
                return editForm;
            }
            else
            {
                return base.GetUiModelForm(controller, rectangle, columns);
            }
        }

        private void OnAfterEditFormLoad(object sender, EventArgs e)
        {
            if (sender is IUiForm form)
                form.AdjustLocationByControlRectangle(lastRectangle);
        }

        protected abstract void SortList();

        public override void OnFormShown()
        {
            base.OnFormShown();
            if (IsEditMode && IsAutomaticNewRecordMode)
            {
                // Čia tikrina ar yra bent vienas įrašas. Dar pasitikrins metodą TryToOpenRecordEdit, 
                // ar tas įrašas sąrašuose turi būti parodomas.
                if (document is IDocumentGroupListHolder list)
                {
                    // A single row opens no form; more than one opens the first row if the
                    // document allows it, else a new record; an empty list opens a new record.
                    if (GridContents.Data.Rows.Count > 1)
                    {
                        // Ok atveriame redagavimo formą.
                        object firstRecord = GridContents?.Data?.Rows?.FirstOrDefault()?.Data;
                        if (firstRecord == null || !list.CanActivateListItem(firstRecord))
                            TryToOpenNewRecordEdit();
                        else TryToOpenRecordEdit(firstRecord);
                    }
                    else if (GridContents.Data.Rows.Count == 0)
                        TryToOpenNewRecordEdit();
                }
            }
        }

        /// <summary>
        /// Nustato, ar bus automatiškai atidaroma nauja įrašo redagavimo forma.
        /// </summary>
        protected bool IsAutomaticNewRecordModeActive => EditType == ListEditType.PreAllocated && IsAutomaticNewRecordMode;



        /// <summary>
        /// async void with a short delay lets the shown form settle before selecting and editing;
        /// exceptions here are not observed by callers.
        /// </summary>
        private async void TryToOpenRecordEdit(object firstRecord)
        {
            await Task.Delay(100);
            GridContents.SelectDataRow(firstRecord);
            GridContents.PerformEditRecord();
        }

        private async void TryToOpenNewRecordEdit()
        {
            await Task.Delay(100);
            GridContents.PerformNewRecord();
        }

        /// <summary>
        /// Nustato ar sąrašas veikia įrašų redagavimo režimu.
        /// </summary>
        public override ListEditType EditType
        {
            get => base.EditType;
            set
            {
                base.EditType = value;
                // Dynamic turns sorting off, so RefreshWhenSortChanged then neither sorts nor
                // renumbers.
                switch (value)
                {
                    case ListEditType.Dynamic:
                        HasTemporaryItem = true;
                        MustSelectNewRecordRow = true;
                        EnableSorting = false;
                        CanCloneRecord = false;
                        CanDeleteRows = true;
                        break;
                    case ListEditType.PreAllocated:
                        HasTemporaryItem = true;
                        MustSelectNewRecordRow = true;
                        break;
                    case ListEditType.Fixed:
                        break;
                }
            }
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            if (!IsEditMode) return null;
            return base.GetGridHeaderControl();
        }

        /// <summary>
        /// Raised after the edit form is closed. Usefull then a form is doesn't show
        /// as a modal dialog from within list in edit mode.
        /// </summary>
        protected override void OnEditFormClosed(object sender, EventArgs e)
        {
            base.OnEditFormClosed(sender, e);
            if (IsEditMode && IsAutomaticNewRecordMode)
            {
                // After an insert is saved, another new record form opens at once; the flag is
                // cleared so a cancelled insert does not reopen it.
                if (CurrentOperationType == UiGridEditOperationType.Insert && isRecordSaved)
                {
                    TryToOpenNewRecordEdit();
                    isRecordSaved = false;
                }
            }
        }

        /// <inheritdoc />
        protected override void AfterInitializeComponent()
        {
            base.AfterInitializeComponent();
            if (EditType == ListEditType.Dynamic && !MustSpecifyEditableColumns)
            {
                foreach (IUiListColumn column in Columns)
                {
                    // Turi nustatyti šias savybes, nebent pasikeis įvykių eiga redagavime."
                    column.IsEditable = true;
                    column.IsSortable = false;
                }
            }
        }

        /// <summary>
        /// Set by OnEditEnd and read once the edit form closes, to tell a saved insert from a
        /// cancelled one.
        /// </summary>
        bool isRecordSaved = false;

        /// <inheritdoc />
        protected override void OnEditEnd()
        {
            base.OnEditEnd();
            RefreshWhenSortChanged();
            isRecordSaved = true;
        }

        /// <summary>
        /// Renumbers from 1 in sorted order, e.g. rows numbered 1, 3, 4 after a delete become 1, 2,
        /// 3, and then restores the selection.
        /// </summary>
        private void RefreshWhenSortChanged()
        {
            if (!EnableSorting) return;
            SortList();
            IEnumerable<OrmEntityRowCore> list = DataSource.Cast<OrmEntityRowCore>();
            int no = 1;
            foreach (OrmEntityRowCore item in list)
            {
                DocumentItemBase<int> sequence = GetSequenceNoField(item);
                sequence.Value = no++;
            }
            PerformRefreshData();
            // While inserting with a temporary item, the default row is selected, since the edited
            // row may not yet be in the list.
            if (HasTemporaryItem && CurrentOperationType == UiGridEditOperationType.Insert)
                GridContents.SelectDefaultRow();
            else GridContents.SelectDataRow(CurrentEditRow);
        }

        protected abstract DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore newRecord);

        /// <summary>
        /// Raised after record is deleted. Usefull then a form is doesn't show
        /// as a modal dialog from within list in edit mode.
        /// </summary>
        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            base.OnDeleteRecord(sender, e);
            RefreshWhenSortChanged();
        }

        /// <inheritdoc />
        protected override void PerformDeleteData(OrmEntityRowCore item)
        {
            DataSource.Remove(item);// To remove from a database.
        }

        /// <summary>
        /// Sets the additional values for a new table record.
        /// </summary>
        /// <param name="newRecord">The new record.</param>
        protected virtual void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            IEnumerable<OrmEntityRowCore> list = DataSource.Cast<OrmEntityRowCore>();
            DocumentItemBase<int> sequence = GetSequenceNoField(newRecord);
            if (list != null)
            {
                // The next number is the highest existing one plus 1, not the count, so gaps give
                // e.g. 5 after 1, 2, 4.
                sequence.Value = DataSource.Count == 0 ? 1 : list.Max((maxItem) => GetSequenceNoField(maxItem).Value) + 1;
            }
        }

        /// <summary>
        /// Event called when edit form related with list does not more needed.
        /// Override this method to perform some actions when <see cref="UiControl"/> is binded with form to clean up some fields.
        /// </summary>
        public override void OnCloseAction()
        {
            // Only DocumentGroup items that report IsEmpty are deleted; any exception while
            // removing is swallowed so closing still proceeds.
            if (ClearEmptyRecordsOnFormClose)
            {
                try
                {
                    foreach (DocumentGroup it in DataSource?.Cast<DocumentGroup>().Where((it) => it.IsEmpty).ToList())
                        PerformDeleteData(it);
                }
                catch { }
            }
            // The base close action always runs, whether or not empty rows were cleared.
            base.OnCloseAction();
        }
        public bool IsAutomaticNewRecordMode { get; protected set; } = false;


        /// <summary>
        /// Gets or sets a value indicating whether the user can hide or show columns.
        /// </summary>
        public bool MustSpecifyEditableColumns { get; protected set; } = false;

        public bool EnableSorting { get; set; }

    }
}
