/*
 * List of the MsReleaseDetail records whose StorageId equals the given storage line's Id. It is
 * shown read-only in choose mode, and choosing a row forwards the row to ReleaseRecordSelected.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse;
using System;

namespace Fendezo.Muitine.Core.Parameters
{
    /// <summary>
    /// The releases of a stored goods line; picking one raises ReleaseRecordSelected with the
    /// release as the data source of DataSourceEventArgs.
    /// </summary>
    public class MsReleaseDetailListUiModelDescriptor : UiModelListDescriptor<MsReleaseDetail>
    {
        /// <summary>
        /// The filter is fixed when the list is built, so a storage line with no releases gives an
        /// empty list.
        /// </summary>
        public MsReleaseDetailListUiModelDescriptor(MsStorageDetail storageDetail)
            : base(new OrmEntityRow().GetList<MsReleaseDetail>(MuitineApplication.Environment,
                new Expression().Eq(nameof(MsReleaseDetail.StorageId), storageDetail.Id)))
        {
            // With create, delete, edit and clone all turned off, the list can only be used to
            // pick a row.
            IsChooseMode = true;
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanEditRecord = false;
            CanCloneRecord = false;
            RecordChooseEvent += (sender, e) =>
                ReleaseRecordSelected?.Invoke(this, new DataSourceEventArgs(GridContents?.SelectedRow?.Data as MsReleaseDetail));
        }

        public event EventHandler ReleaseRecordSelected;

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            Columns.Add(new UiListColumn(Lang.GetString("KpnKodas"), nameof(MsReleaseDetail.CommodityCodeString), QueryFieldType.QueryFieldString, 80));
            Columns.Add(new UiListColumn(Lang.GetString("PrekesPavadinimas"), nameof(MsReleaseDetail.DescriptionString), QueryFieldType.QueryFieldString, 250) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Kiekis"), nameof(MsReleaseDetail.Amount), QueryFieldType.QueryFieldDecimal, 100));
        }
    }
}
