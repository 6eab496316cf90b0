/*
 * Base viewer and editor for warehouse document heads. After an edit it copies the edited row into
 * the controller's data source. Cancelling a newly created document soft-deletes the record and
 * raises NewDocumentCanceled. It also sets recommended heights for view and edit mode and mirrors
 * view mode onto the head's IsPreviewMode.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Warehouse.StorageHead
{
    public abstract class MsHeadViewerEditorUiModelUserControlBase<T> : DocumentViewerEditorUiModelUserControl<T> where T : MsHead, new()
    {
        public MsHeadViewerEditorUiModelUserControlBase() : base()
        {

        }

        public MsHeadViewerEditorUiModelUserControlBase(MsHeadUiModelController<T> controller, MuitineDocumentUiModelForm parentForm = null)
            : base(controller, parentForm)
        {

        }

        public event EventHandler NewDocumentCanceled;

        protected async override Task AfterEdit(T dataSourceAfterEdit)
        {
            mainController.DataSource.FillFrom(dataSourceAfterEdit, true);
            // The work is synchronous; awaiting a completed task only keeps the async override
            // signature.
            await Task.CompletedTask;
        }

        public async override Task CancelAsync()
        {
            // Both the editable row and the controller's data source must report a newly created
            // document; any other cancel does nothing here.
            if ((EditableRow as MuitineDocumentHead)?.IsNewDocumentCreated == true && mainController?.DataSource?.IsNewDocumentCreated == true)
            {
                await MarkRecordAsCanceled();
                // The canceled row is passed as the sender so subscribers know which document was
                // dropped.
                NewDocumentCanceled?.Invoke(EditableRow, new EventArgs());
            }
        }

        public async Task MarkRecordAsCanceled()
        {
            // The record is flagged as deleted and saved instead of removed, and the save runs on
            // the thread pool so the UI thread stays free.
            await Task.Run(() =>
            {
                EditableRow.IsDeleted = true;
                EditableRow.UpdateRecord();
            });
        }

        public event EventHandler MustReloadDetails;
        protected void OnMustReloadDetails()
        {
            MustReloadDetails?.Invoke(this, new EventArgs());
        }

        protected override async Task SetRecomendedHeight()
        {
            await base.SetRecomendedHeight();
            // Replaces the base value: 200 in view mode and 320 in edit mode.
            RecomendedHeight = IsViewMode ? 200 : 320;
        }

        protected override void SetIsViewMode(bool value)
        {
            base.SetIsViewMode(value);
            // The cast requires the editable row to be a MuitineDocumentHead whenever it is set.
            if (EditableRow != null) ((MuitineDocumentHead)(EditableRow)).IsPreviewMode = value;
        }
    }
}
