using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse.ReleaseHead;
using Fendezo.Muitine.Warehouse.StorageHead;
using Fendezo.Muitine.Warehouse.UIModelDescriptors.Storages;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a release head: the head above, its goods lines below (a viewing list,
    /// and in edit mode the release amounts of its own lines, picked from the stored lines).
    /// </summary>
    public class MsReleaseHeadPreviewUiModelForm : MsHeadDetailListPreviewUiModelFormBase<MsReleaseHead>
    {
        private readonly OrmEntity<MsReleaseDetail> releaseLines = new OrmEntity<MsReleaseDetail>();
        private ReleaseAmountListUiModelDescriptor amountList;
        private IUiRibbonButton pickButton;

        public MsReleaseHeadPreviewUiModelForm(MsHeadUiDispatcherItemBase<MsReleaseHead> dispatcherItem) : base(dispatcherItem)
        {
        }

        protected override MsHeadViewerEditorUiModelUserControlBase<MsReleaseHead> GetHeaderViewerControl()
        {
            var control = new MsReleaseHeadViewerEditorUiModelUserControl(Controller as MsHeadUiModelController<MsReleaseHead>, this);
            control.Initialize(Factory);
            return control;
        }

        protected override WarehouseDetailsListDescriptorBase GetMsDetailListDescriptor()
        {
            var descriptor = new WarehouseDetailsListDescriptorBase(new MsReleaseDetailPreviewQuery());
            descriptor.Initialize(Factory);
            // The release's own lines (it listed every release's lines), as the storage lines' list
            // shows its head's.
            descriptor.QueryEngineCore.DefaultFilters.Add(new FilterExpression(null, descriptor.QueryEngineCore.Fields["HEADIDRD"], "=", new FilterValue(msHead.Id, null)));
            return descriptor;
        }

        protected override IUiControl GetDetailEditControl()
        {
            amountList = new ReleaseAmountListUiModelDescriptor(msHead, releaseLines);
            amountList.Initialize(Factory);
            // Leaving the last cell goes on to the next stored lines, as the pick button does.
            amountList.LastCellExited += (sender, e) => PickStoredLines();
            ReadReleaseLines();
            return amountList.GetControl();
        }

        protected override async Task UpdateToolbar()
        {
            if (pickButton == null)
            {
                pickButton = HeaderUserControl.GetEditButton(Fendezo.Framework.Resources.BitmapResources.PlusAdd, (sender, e) => PickStoredLines(),
                    Lang.GetString("Prideti"), Lang.GetString("Prideti"));
                MainPanel.UiItems.Add(pickButton);
            }
            pickButton.Visible = !IsViewMode;
            await base.UpdateToolbar();
        }

        protected override void RefreshAllListDescriptorData(object value, EventArgs eventArgs)
        {
            ReadReleaseLines();
            base.RefreshAllListDescriptorData(value, eventArgs);
        }

        /// <summary>
        /// The stored lines the user picks become lines of this release with what is left of them.
        /// </summary>
        public void PickStoredLines()
        {
            var head = msHead as MsReleaseHead;
            MsStorageListUiModelForm<MsReleaseHead> form = null;
            MsStorageDetailListForExportUiModelDescriptor picker = null;
            form = new MsStorageListUiModelForm<MsReleaseHead>(head, null, group =>
            {
                picker = new MsStorageDetailListForExportUiModelDescriptor(head);
                picker.RecordChooseEvent += form.OnRecordChooseEvent;
                return picker;
            });
            form.Initialize(Factory);
            if (UiSystem.ShowDialog(() => form.GetControl()) != UiDialogResult.OK)
                return;
            if (head.Id == 0)
                head.Save();
            foreach (var row in picker.ChosenRecords)
                head.CreateNewDetailRecord(picker.GetOrmEntityRow(row) as MsStorageDetail).Save();
            ReadReleaseLines();
        }

        /// <summary>
        /// The lines of this release; an amount the user enters is saved with its line.
        /// </summary>
        private void ReadReleaseLines()
        {
            releaseLines.Clear();
            if (msHead?.Id > 0)
                releaseLines.AddRange(new OrmEntityRow().GetList<MsReleaseDetail>(MuitineApplication.Environment, new Expression().Eq(nameof(MsDetail.HeadId), msHead.Id)));
            foreach (var line in releaseLines)
                line.Total.Amount.ValueChanged += (sender, e) => line.Save();
            if (amountList?.Control != null)
                amountList.PerformListDataLoad();
        }
    }
}
