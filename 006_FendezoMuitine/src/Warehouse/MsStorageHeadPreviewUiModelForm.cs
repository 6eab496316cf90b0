using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse.StorageHead;
using System;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a storage head: the head above, its goods lines below (a viewing and
    /// an editing list).
    /// </summary>
    public class MsStorageHeadPreviewUiModelForm : MsHeadPreviewUiModelFormBase<MsStorageHead>
    {
        private MsStorageDetailListForPreviewUiModelDescriptor detailViewDescriptor;
        private MsStorageDetailListForPreviewUiModelDescriptor detailEditDescriptor;

        public MsStorageHeadPreviewUiModelForm(MsHeadUiDispatcherItemBase<MsStorageHead> dispatcherItem) : base(dispatcherItem)
        {
        }

        protected override IMsHeadUiModelControllerBase GetMsHeadUiModelController(Factory factory, MuitineDocumentHead document)
        {
            return new MsHeadUiModelController<MsStorageHead>(factory, document);
        }

        protected override MsHeadViewerEditorUiModelUserControlBase<MsStorageHead> GetHeaderViewerControl()
        {
            return new MsStorageHeadViewerEditorUiModelUserControl(Controller as MsHeadUiModelController<MsStorageHead>, this);
        }

        protected override WarehouseDetailsListDescriptorBase GetMsDetailListDescriptor()
        {
            var descriptor = new MsStorageDetailListForPreviewUiModelDescriptor(() => msHead as MsStorageHead);
            descriptor.Initialize(Factory);
            return descriptor;
        }

        protected override IUiControl GetDetailViewerControl()
        {
            detailViewDescriptor = (MsStorageDetailListForPreviewUiModelDescriptor)GetMsDetailListDescriptor();
            return detailViewDescriptor.GetControl();
        }

        protected override IUiControl GetDetailEditControl()
        {
            detailEditDescriptor = (MsStorageDetailListForPreviewUiModelDescriptor)GetMsDetailListDescriptor();
            return detailEditDescriptor.GetControl();
        }

        protected override IUiContainer GetSummaryControl()
        {
            return Factory.UserInterface.Containers.Panel;
        }

        protected override void RefreshAllListDescriptorData(object value, EventArgs eventArgs)
        {
            detailViewDescriptor?.PerformRefreshData();
            detailEditDescriptor?.PerformRefreshData();
        }
    }
}
