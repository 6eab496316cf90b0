/*
 * Hosts one document in a panel that switches between a read-only web browser view, rendered from
 * markdown by the subclass's renderer, and an editor built on a fresh database copy of the main
 * controller's row. PerformEditMode loads that copy, builds an edit controller and descriptor, and
 * adds their control. PerformViewMode saves or cancels the edit and returns to the view.
 * ConfigureEditContainer swaps the visible controls and sets the recommended height, while
 * subclasses supply the controller, descriptor, renderer and the AfterEdit step run after a
 * successful save.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Controls
{
    public abstract class DocumentViewerEditorUiModelUserControl<T> : UiModelUserControl where T : IOrmDataRow, new()
    {
        public DocumentViewerEditorUiModelUserControl() { }
        /// <summary>
        /// mainController holds the shown row; parentForm is optional and, when given, its
        /// dispatcher is attached to the edit copy's events.
        /// </summary>
        public DocumentViewerEditorUiModelUserControl(MuitineUiModelController<T> mainController, MuitineDocumentUiModelForm parentForm = null) : base()
        {
            this.mainController = mainController;
            this.parentForm = parentForm;
        }
        protected readonly MuitineDocumentUiModelForm parentForm;

        protected UiModelController<T> editController;                                        // Контроллер данных для редактирования
        protected readonly MuitineUiModelController<T> mainController;

        protected abstract UiModelController<T> GetEditController(OrmEntityRowCore editableRow);
        protected abstract Func<IUiModelController, IUiModelDescriptor> EditDescriptorGetter { get; }
        protected abstract Task AfterEdit(T dataSourceAfterEdit);

        protected virtual bool CanEdit => true;
        protected virtual string CantEditExceptionText => Lang.GetString("EditingIsForbiden");
        public bool IsEditInProgress { get; private set; } = false;

        public int RecomendedHeight { get; set; }

        /// <summary>
        /// Default of T until an edit starts, since editController is only set in PerformEditMode.
        /// </summary>
        public T EditableRow => editController == null ? default(T) : editController.DataSource;
        public bool DataSourceWasChanged { get; private set; } = false;
        private bool isViewMode = true;
        /// <summary>
        /// The setter goes through virtual SetIsViewMode so a subclass can react to mode changes.
        /// </summary>
        public bool IsViewMode { get => isViewMode; private set => SetIsViewMode(value); }
        protected virtual void SetIsViewMode(bool value) => isViewMode = value;

        protected IUiWebBrowser ViewControl { get; private set; }                    
        protected IUiControl EditControl { get; private set; }
        private IUiContainer container => Control as IUiContainer;                   

        protected abstract MuitineFormMarkdownRenderer GetMarkdownRenderer();

        protected override void ConfigureControl()
        {
            var ctrl = (IUiContainer)Control;
            // The first mode is applied only once the native handle exists, following whatever
            // IsViewMode holds at that point (view by default).
            ctrl.HandleCreated += async (object sender, EventArgs e) =>
            {
                if (IsViewMode)
                    await PerformViewMode();
                else
                    await PerformEditMode();
            };
        }

        public async Task PerformViewMode(bool isCanceled = true, bool ignoreSaveInEdit = false)
        {
            try
            {
                // ignoreSaveInEdit skips both save and cancel and leaves IsEditInProgress as it
                // was, while the view is still shown.
                if (IsEditInProgress && !ignoreSaveInEdit)
                {
                    if (!isCanceled)
                    {
                        await SaveAsync();
                        // A failed save returns here, so the control stays in edit mode with the
                        // editor still shown.
                        if (!editController.IsSaveActionSuccess) return;
                    }
                    else
                        await CancelAsync();

                    IsEditInProgress = false;
                }

                IsViewMode = true;
                ConfigureEditContainer();
            }
            catch(Exception ex)
            {
                UiSystem.ShowException(ex);
            }
        }

        public virtual async Task CancelAsync()
        {
            await Task.CompletedTask;
        }

        public async Task SaveAsync(bool skipSendToSvs = false)                                                 // Сохранение данных
        {
            (container?.FocusedControl as IUiBindableControl)?.WriteBinding();
            FillSummaryFields(editController.DataSource);

            // When the edit copy is a document head, SkipSendToSvs carries the caller's flag into
            // its save; the copy is then marked not new whenever the main row is an
            // OrmEntityRowCore that is not new, while a null or non-entity main row leaves it
            // untouched.
            var editableDocument = EditableRow as MuitineDocumentHead;
            if (editableDocument != null)
                editableDocument.SkipSendToSvs = skipSendToSvs;
            // The shown row may have been stored (saved to its archive) since the copy was made.
            if (editController.DataSource is OrmEntityRowCore copy && !((mainController.DataSource as OrmEntityRowCore)?.IsNew ?? true))
                copy.IsNew = false;

            await editController?.Save();
            if (!editController.IsSaveActionSuccess) return;

            // Only after a successful save are both the shown head and the edit copy marked as no
            // longer newly created, and only then does AfterEdit receive the saved data.
            if (mainController.DataSource is MuitineDocumentHead headDocument) headDocument.IsNewDocumentCreated = false;
            if (editableDocument != null) editableDocument.IsNewDocumentCreated = false;

            await AfterEdit(editController.DataSource);
            if (!editController.IsSaveActionSuccess) return;
        }

        protected virtual void FillSummaryFields(T dataSource) { }

        public async Task PerformEditMode()
        {
            try
            {
                // A refused edit throws, and the catch below shows CantEditExceptionText instead
                // of entering edit mode.
                if (!CanEdit) throw new Framework.Core.FendezoException(CantEditExceptionText);

                var headDocument = mainController.DataSource as MuitineDocumentHead;
                // The edit works on a clean copy read again from the database on a worker thread,
                // not on the shown row; if the result is not a document head, no editor is built
                // and IsViewMode is left unchanged.
                MuitineDocumentHead editableRow = await Task.Run(() => (mainController.DataSource as OrmEntityRowCore).LoadFromDatabaseClean(DocumentEngineMode.ON_RELAY)) as MuitineDocumentHead;
                if (editableRow != null)
                {
                    if (headDocument != null) headDocument.IsPreviewMode = false;
                    IsViewMode = false;
                    // The copy is flagged changed and in validation mode, takes the head's
                    // newly-created flag, and any later info change sets DataSourceWasChanged.
                    editableRow.IsChanged = true;
                    editableRow.IsValidationMode = true;
                    editableRow.IsNewDocumentCreated = headDocument.IsNewDocumentCreated;
                    editableRow.InfoChanged += (sender) => { DataSourceWasChanged = true; };
                    parentForm?.DispacherItem.AttachDocumentEvents(editableRow);

                    editController = GetEditController(editableRow);
                    editController.IsDatabaseRowEditMode = true;
                    editController.IsEditMode = true;

                    // Warehouse head controllers forward their owner's EORI changes through
                    // EoriOfOwnerHasChanged.
                    if (editController is Warehouse.IMsHeadUiModelControllerBase)
                        (editController as Warehouse.IMsHeadUiModelControllerBase).OwnerControls.EoriChanged += EditConttroller_EoriCleared;
                    
                    var editDescriptor = EditDescriptorGetter(editController);
                    editDescriptor.Initialize(this.Factory);

                    EditControl = editDescriptor.GetControl();
                    EditControl.BackColor = System.Drawing.SystemColors.Control;
                    EditControl.UiDockStyle = UiDockStyle.DockFill;

                    // Set before the editor is added, so a later PerformViewMode saves or cancels
                    // this edit.
                    IsEditInProgress = true;
                    if (EditControl != null) container.AddControl(EditControl);
                }
                ConfigureEditContainer();

                AfterPerformEditMode();
            }
            catch(Exception ex)
            {
                UiSystem.ShowException(ex);
            }
        }

        private void EditConttroller_EoriCleared(object sender, EventArgs e)
        {
            EoriOfOwnerHasChanged?.Invoke(sender, e);
        }

        public event EventHandler EoriOfOwnerHasChanged;                        // Событие - изменился эори владельца документа

        /// <summary>
        /// async void, so callers continue before the browser is created and rendered; disposal
        /// errors during that wait are swallowed, and the finally block resumes layout and
        /// recalculates the height.
        /// </summary>
        internal virtual async void ConfigureEditContainer()
        {
            try
            {
                container.SuspendLayout();

                await CreateViewControl();

                // In view mode the editor is removed and dropped, so the next edit builds a new
                // one; in edit mode the browser is only hidden and kept.
                if (IsViewMode)
                {
                    if (EditControl != null)
                    {
                        container.RemoveControl(EditControl);
                        EditControl = null;
                    }
                    ViewControl.Visible = true;
                }
                else
                {
                    ViewControl.Visible = false;
                    if (EditControl != null)
                        EditControl.Visible = true;
                }
            }
            catch (ObjectDisposedException) { }
            catch (System.Runtime.InteropServices.InvalidComObjectException) { }
            finally
            {
                container.ResumeLayout(true);
                container.Refresh();
                await SetRecomendedHeight();
            }
        }

        protected virtual async Task SetRecomendedHeight()
        {
            await Task.CompletedTask;
            // Fixed heights: 200 in view mode and 250 in edit mode, which subclasses may override.
            RecomendedHeight = IsViewMode ? 200 : 250;
        }

        protected virtual void AfterPerformEditMode() { }

        protected override IUiControl CreateControl() => Factory.UserInterface.Containers.Panel;
        
        /// <summary>
        /// Replaces the browser with a new one and renders it again, leaving it hidden while
        /// editing.
        /// </summary>
        public async Task RefreshViewControl()                                                          // Предоставляем доступ извне к обновлению вида
        {
            try
            {
                container.SuspendLayout();
                container.RemoveControl(ViewControl);
                await CreateViewControl(true);
                ViewControl.Visible = IsViewMode;
            }
            catch (ObjectDisposedException){}
            catch (System.Runtime.InteropServices.InvalidComObjectException){}
            finally
            {
                container.ResumeLayout(true);
                container.Refresh();
            }
        }

        private async Task CreateViewControl(bool recreate = false)
        {
            // Without recreate, the browser is created once and later calls return at once; with
            // it, a new browser is added after the caller has removed the old one.
            if (ViewControl != null && !recreate) return;
            ViewControl = Factory.UserInterface.WebBrowsers.WebBrowser;
            ViewControl.ShortcutsEnabled = false;
            ViewControl.UiDockStyle = UiDockStyle.DockFill;
            container?.AddControl(ViewControl);
            await UpdateViewControl();
        }

        public async Task UpdateControls()
        {
            // Editor elements are redrawn only when an edit controller exists; the view is
            // re-rendered in either case.
            if (editController != null)
                editController.UpdateScreenElements();
            await UpdateViewControl();
        }

        private async Task UpdateViewControl()
        {
            if (ViewControl == null)
                return;
            try
            {
                    // Renders the subclass's markdown asynchronously and sets the result as the
                    // browser's document text; a browser disposed meanwhile is ignored.
                    var renderer = GetMarkdownRenderer();
                    await renderer.RunAsync();
                    ViewControl.DocumentText = renderer.Result;
            }
            catch (ObjectDisposedException) 
            { }
            catch (System.Runtime.InteropServices.InvalidComObjectException) 
            { }
        }
    }
}
