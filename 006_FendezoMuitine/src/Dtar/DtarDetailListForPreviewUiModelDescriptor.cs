/*
 * Backs the editable list of one shipment's detail rows shown inside the shipment preview form.
 * Before each load it picks a query setting from the shipment's registration state, and the base
 * load then filters rows to the shipment's id. New rows are tied to the shipment and numbered
 * after its highest sequence number. The last row handed out for editing is kept, so that when the
 * edit form closes the shipment's references are reloaded and the preview form is told which row
 * was edited. SetViewMode switches both the grid's flags and the list's own flags between
 * read-only and editable.
 */
using System;
using System.Linq;
using Fendezo.Framework;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailListForPreviewUiModelDescriptor : DtarDetailListUiModelDescriptorBase
    {
        private IUiGridHeaderControl header;
        private readonly DtarHeadPreviewUiModelForm form;
        private DtarDetail lastEditedRecord = null;


        public DtarDetailListForPreviewUiModelDescriptor(DtarHead head, DtarHeadPreviewUiModelForm form) : base(new DtarDetailPreviewQuery { ForbidShowFavorites = true })
        {
            this.Head = head;
            this.form = form;
            HasQuickFilter = false;
            EditType = ListEditType.TableCellsAndDataForm;
            HasTemporaryItem = true;
            EnableMultipleRowsSelection = true;
        }

        public DtarHead Head { get; set; }

        public override void DefineDefaultFilter(ParametersDictionary queryParameters)
        {
            base.DefineDefaultFilter(queryParameters);
            // Cleared first because the base load calls this method before every load, so without
            // it the shipment filters from earlier loads would pile up. It also drops anything the
            // base call just added, which leaves the shipment filter as the only default filter.
            QueryEngineCore.DefaultFilters.Clear();
            var filter = new FilterExpression(null, QueryEngineCore.Fields["HEADIDDD"], "=", new FilterValue(Head.Id));
            QueryEngineCore.DefaultFilters.Add(filter);
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            header = Factory.UserInterface.Lists.GridHeaderControl;
            header.ToolbarControls = QueryToolbarControls.AddEditDelete;
            return header;
        }

        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            var row = base.GetOrmEntityRow(uiGridEditOperationType, data) as DtarDetail;
            // Only new rows get HeadId, a key and the next line number of the shipment. Existing
            // rows keep theirs, but every row gets Header so it can see its shipment.
            if (IsNewOperation(uiGridEditOperationType))
            {
                row.HeadId = Head.Id;
                row.Id = Guid.NewGuid().ToString();
                // Takes the highest saved sequence number of the shipment and adds one. For
                // example, with rows numbered 1, 2 and 5, the new row gets 6. DefaultIfEmpty keeps
                // Max from failing when the shipment has no rows yet.
                row.SequenceNumber = new Core.Orm.OrmEntityRow().GetList<DtarDetail>(Head.EnvironmentCore, new Expression().Eq(nameof(DtarDetail.HeadId), Head.Id)).Select(item => item.SequenceNumber).DefaultIfEmpty().Max() + 1;
            }
            row.Header = Head;
            row.IsInteractiveMode = true;
            // Kept for OnEditFormClosed, which passes this row to the preview form.
            lastEditedRecord = row;
            return row;
        }

        protected override void OnEditFormClosed(object sender, EventArgs e)
        {
            base.OnEditFormClosed(sender, e);
            // References are reloaded before the form is notified, so the reload is finished by
            // the time the form handles the row.
            Head.ReloadReferences();
            form.OnRowEditEnd(lastEditedRecord);
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            HasTemporaryItem = true;
        }

        

        public bool IsViewMode
        {
            // View mode is simply the inverse of the grid's edit mode, in both directions.
            get { return !GridContents.IsEditMode; }
            set { GridContents.IsEditMode = !value; }
        }

       

        internal async System.Threading.Tasks.Task SetViewMode(bool isViewMode)
        {
            IsViewMode = isViewMode;

            GridContents.CanCreateNewRecord = !isViewMode;
            // Cloning stays off in both modes.
            GridContents.CanCloneRecord = false;
            GridContents.CanEditRecord = !isViewMode;
            GridContents.CanDeleteRecord = !isViewMode;
            // The list's own flags follow: they are the ones its new, edit and delete actions check.
            CanCreateNewRecord = CanEditRecord = CanDeleteRecord = !isViewMode;

            // Fires the selected-row change handler, so anything that reacts to it runs again with
            // the new flags.
            GridContents.OnSelectedRowChange(this, new EventArgs());
            // Nothing is really awaited here: the task completes synchronously, before the method
            // returns.
            await System.Threading.Tasks.Task.CompletedTask;
        }

        public override void PerformListDataLoad()
        {
            // The setting is chosen first, and the base load then resets the shipment filter and
            // loads. Rows therefore arrive in the layout for the shipment's current state.
            DefineCurrentSetting();
            base.PerformListDataLoad();
        }

        private void DefineCurrentSetting()
        {
            DtarDetailPreviewQuery template = QueryEngineCore?.QueryTemplateCore as DtarDetailPreviewQuery;
            // A registered shipment gets the grouped setting's guid. An unregistered one, or a
            // missing Head, gets the query's SystemGuid. With no template, the guid is null.
            string systemGuid = template?.GetSettingGuidByShipmentState(Head?.IsRegistered ?? false);
            QueryEngineCore?.SetCurrentSettingBySystemGuid(systemGuid);
        }

        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            base.OnDeleteRecord(sender, e);
        }

        protected override void AfterDeleteSelectedRecords()
        {
            // The preview form is told before the base step runs.
            form.OnRowsDeleted();
          base.AfterDeleteSelectedRecords();
        }

        public override bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
        {
            // Returns true only for rows whose HeadId equals this shipment's id. Rows of any other
            // shipment give false.
            return (row as DtarDetail).HeadId == Head.Id;
        }




    }
}
