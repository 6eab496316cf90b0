/*
 * A list over a storage head's Documents view that allows multiple selection, works as a picker
 * and edits rows through model forms with database row editing turned off. After a new record's
 * edit ends and its form closes, another new-record edit is opened, so documents can be entered
 * one after another. The edit-end and form-closed events share a flag that carries the saved state
 * between them.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Warehouse
{
    public class MsStorageDocumentsUiModelListDescriptor : UiModelListDescriptor<MsStorageDocuments>
    {
        MsStorageHead header;
         /// <summary>
         /// Set in OnEditEnd and cleared in OnEditFormClosed once the follow-up new-record edit has
         /// been scheduled.
         /// </summary>
         bool isRecordSaved = false;

        public MsStorageDocumentsUiModelListDescriptor(MsStorageHead header) 
            : base(header.Documents.View)
        {
            this.header = header;
            this.EnableMultipleRowsSelection = true;

            ChooseMode = ChooseModeBehavior.AsPicker;
            EditType = ListEditType.UiModel;
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            IsDatabaseRowEditMode = false;
            // The theme highlight colour at alpha 50 gives a translucent tint for selected rows.
            GridContents.SelectedBackColor = Color.FromArgb(50, UiSystem.Instance.Factory.UserInterface.HighlightColor);
            HasTemporaryItem = true;
            MustSelectNewRecordRow = true;
        }
        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "CategoryText", QueryFieldType.String, 55));
            Columns.Add(new UiListColumn(Lang.GetString("Caption"), "TypeText", QueryFieldType.String, 64));
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "ReferenceText", QueryFieldType.String, 150) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("MrnData"), "IssueDateText", QueryFieldType.Date, 80));
        }

       

        /// <summary>
        /// Each edit controller starts in edit mode.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            var controller = new MsStorageDocumentsUiModelController(Factory, dataEngine);
            controller.IsEditMode = true;
            return controller;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            // Null means the grid has no footer.
            return null;
        }

        async void TryToOpenRecordEdit(object firstRecord)
        {
            await Task.Delay(100);
            GridContents.SelectDataRow(firstRecord);
            GridContents.PerformEditRecord();       
        }

        async void TryToOpenNewRecordEdit()
        {
            // The short delay yields control so that the closing form can finish before the grid
            // starts the next new-record edit.
            await Task.Delay(100);
            GridContents.PerformNewRecord();
        }

       
        protected override void OnEditEnd()
        {
            base.OnEditEnd();
            isRecordSaved = true;
        }

        protected override void OnEditFormClosed(object sender, EventArgs e)
        {
            base.OnEditFormClosed(sender, e);
            // Reopening happens only for a New operation whose edit reached OnEditEnd. The flag is
            // reset right after scheduling, because the reopen itself runs later.
            if (CurrentOperationType == UiGridEditOperationType.New && isRecordSaved)
            {
                TryToOpenNewRecordEdit();
                isRecordSaved = false;
            }
        }
    }
}
