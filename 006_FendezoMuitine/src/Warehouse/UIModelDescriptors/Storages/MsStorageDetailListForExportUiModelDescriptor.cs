/*
 * Pick list of storage detail rows that can be exported under a release head, with multi-row
 * selection and a choose button over a storage-detail export query. Default filters limit rows to
 * confirmed, releasable, non-skipped details in the head's warehouse, and to one owner when the
 * head names a single owner. Each load reloads the query's default saved setting and makes the
 * reference column a link that opens the storage dossier in view mode. Rows open in a
 * storage-detail edit form with its save button out of edit mode, and closing that form reloads
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Warehouse.UIModelDescriptors.Storages
{
    public class MsStorageDetailListForExportUiModelDescriptor : WarehouseDetailsListDescriptorBase
    {
        public MsHead Head { get; set; }
        /// <summary>
        /// The release head is kept as Head and later supplies the warehouse and owner filters.
        /// Setting PerformPickAfterQuickSearchFoundOnly1Record to false stops a single quick-search
        /// hit from being picked automatically.
        /// </summary>
        public MsStorageDetailListForExportUiModelDescriptor(MsReleaseHead head)
            : base(new MsStorageDetailExportQuery
            {
                ForbidShowFavorites = true,
            })
        {
            this.Head = head;
            HasQuickFilter = true;
            this.ChooseMode = ChooseModeBehavior.ShowSelectButton;
            this.IsChooseMode = true;
            Behaviour = ListBehaviour.BrowseOrPick;
            this.EnableMultipleRowsSelection = true;
            this.PerformPickAfterQuickSearchFoundOnly1Record = false;
            
        }
        public void OwnerOfConsignment_AfterCompanyPick()
        {
           
            // Clears both the query's quick filter and the grid's search text, so neither
            // restricts later loads.
            this.QueryEngineCore.QuickFilter.Clear();
            this.GridContents.QuickSearchText = "";
        }
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            
            this.GridContents.ForbidPopulatePickedRow = true;
        }

        public override void DefineDefaultFilter(ParametersDictionary queryParameters)
        {
            base.DefineDefaultFilter(queryParameters);
            // Clearing after the base call drops any default filters the base added, so only the
            // filters below apply. Head.WarehouseId is read without a null check, so Head must be
            // set before this runs.
            QueryEngineCore.DefaultFilters.Clear();
            var defaultFilter = new FilterExpression(null, QueryEngineCore.Fields["ISCONFIRMEDSDSH"], "YES", null);
            QueryEngineCore.DefaultFilters.Add(defaultFilter);
            defaultFilter = new FilterExpression(null, QueryEngineCore.Fields["CANRELEASESD"], "YES", null);
            QueryEngineCore.DefaultFilters.Add(defaultFilter);
            defaultFilter = new FilterExpression(null, QueryEngineCore.Fields["SKIPREPORTSD"], "NO", null);
            QueryEngineCore.DefaultFilters.Add(defaultFilter);
            defaultFilter = new FilterExpression(null, QueryEngineCore.Fields["WAREHOUSEIDSDSH"], "=", new FilterValue(Head.WarehouseId));
            QueryEngineCore.DefaultFilters.Add(defaultFilter);

            // The owner filter is skipped for an empty owner code or the multiple-owners caption.
            // For example, with OwnerCode equal to MsHead.MultipleOwnersCaption, rows of every
            // owner in the warehouse are listed.
            if(!string.IsNullOrEmpty(Head.OwnerCode) && Head?.OwnerCode != MsHead.MultipleOwnersCaption)
            {
                defaultFilter = new FilterExpression(null, QueryEngineCore.Fields["OWNERCODESD"], "=", new FilterValue(Head.OwnerCode));
                QueryEngineCore.DefaultFilters.Add(defaultFilter);
            }
        }

        MsStorageDetailExportQuery storageQuery => QueryEngineCore?.QueryTemplateCore as MsStorageDetailExportQuery;
        public override void PerformListDataLoad()
        {
            // Before loading, the saved setting whose SystemGuid matches the query's DefaultGuid
            // is re-read from file and then made current. This way the list opens with the latest
            // stored default setting.
            this.DefineDefaultFilter();

            (QueryEngineCore?.Settings?.FirstOrDefault(it => it.SystemGuid == QuerySettingCore.ConvertGuid(storageQuery.DefaultGuid)) as QuerySetting)?.ReloadSettingFromFile();
            QueryEngineCore.CurrentSettingMode = CurrentSettingMode.BrowseDefaultIfSetted;
            QueryEngineCore?.SetCurrentSettingBySystemGuid(storageQuery?.DefaultGuid);
            // The balance amount shows as plain text, while the reference column becomes a link
            // whose clicks reach OnLinkClick.
            QueryEngineCore.Fields["BALANCEAMOUNTSD"].IsLink = false;
            QueryEngineCore.Fields["REFERENCESDSH"].IsLink = true;
            base.PerformListDataLoad();
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl headerControl = Factory.UserInterface.Lists.GridHeaderControl;

            headerControl.ToolbarControls =
                QueryToolbarControls.ReReadDataButton |
                QueryToolbarControls.ClearQueryButton |
                QueryToolbarControls.SearchButton |
                QueryToolbarControls.ChooseButton;

                headerControl.AddStripButton(BitmapResources.table, (sender, e) => AddColumnsButtonClick(), Lang.GetString("Addcolumns"));
                headerControl.AddStripButton(BitmapResources.SaveButton, (sender, e) => SaveProfileData(), Lang.GetString("SaveListSettings"));
            return headerControl;
        }

        /// <summary>
        /// Picker and grid share one header setup, with the same toolbar flags and the add-columns
        /// and save-settings buttons.
        /// </summary>
        protected override IUiGridHeaderControl GetPickerHeaderControl()=>GetGridHeaderControl();

        protected override IUiModelController GetController(IOrmDataRow dataEngine) => new MsDetailUiModelController<MsStorageDetail>(Factory, dataEngine);
        protected override void OnEditFormClosed(object sender, EventArgs e)
        {
            base.OnEditFormClosed(sender, e);
            // Reloads once the edit form closes, so the list reflects any changes made in it.
            PerformListDataLoad();
        }
        protected override IUiGridHeaderControl GetGridFooterControl() => null;

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var detailsForm = new MsStorageDetailEditUiModelForm(rectangle);
            detailsForm.Initialize(controller);
            detailsForm.SaveButton.IsEditMode = false;
            return detailsForm;
        }
        

        

        protected override void OnLinkClick(UiGridCell cell)
        {
            // When the cell's link field yields no string or an empty one, the click does nothing.
            var storageHeadId = GetStorageHeadIdFromCell(cell);
            if (!string.IsNullOrEmpty(storageHeadId))
            {
                var args = new MuitineDocumentEditArgs
                {
                    DocumentKind = MuitineDocumentType.AQDossier,
                    DocumentLocation = MuitineDocumentLocation.Local,
                    Identity = storageHeadId,
                    Mode = DocumentEngineMode.View
                };
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
            }
        }

        private string GetStorageHeadIdFromCell(UiGridCell cell)
        {
            // Gives null when the column is not a ColumnItem, its field has no link field, or the
            // linked value is not a string.
            var linkField = (cell.Column as ColumnItem)?.Field?.GetLinkField();
            var row = (cell?.Row as UiGridDataRow)?.Data as DataRow;
            return linkField?.GetValue(row) as string;
        }

        public override bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
        {
            return false;
        }
    }
}
