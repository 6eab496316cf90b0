using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse.ReleaseHead;
using Fendezo.Muitine.Warehouse.StorageHead;
using System;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a release head: the head above, its goods lines below (a viewing and
    /// an editing list).
    /// </summary>
    public class MsReleaseHeadPreviewUiModelForm : MsHeadPreviewUiModelFormBase<MsReleaseHead>
    {
        private WarehouseDetailsListDescriptorBase detailViewDescriptor;
        private WarehouseDetailsListDescriptorBase detailEditDescriptor;

        public MsReleaseHeadPreviewUiModelForm(MsHeadUiDispatcherItemBase<MsReleaseHead> dispatcherItem) : base(dispatcherItem)
        {
        }

        protected override IMsHeadUiModelControllerBase GetMsHeadUiModelController(Factory factory, MuitineDocumentHead document)
        {
            return new MsHeadUiModelController<MsReleaseHead>(factory, document);
        }

        protected override MsHeadViewerEditorUiModelUserControlBase<MsReleaseHead> GetHeaderViewerControl()
        {
            return new MsReleaseHeadViewerEditorUiModelUserControl(Controller as MsHeadUiModelController<MsReleaseHead>, this);
        }

        protected override WarehouseDetailsListDescriptorBase GetMsDetailListDescriptor()
        {
            var descriptor = new WarehouseDetailsListDescriptorBase(new MsReleaseDetailPreviewQuery());
            descriptor.Initialize(Factory);
            return descriptor;
        }

        protected override IUiControl GetDetailViewerControl()
        {
            detailViewDescriptor = GetMsDetailListDescriptor();
            return detailViewDescriptor.GetControl();
        }

        protected override IUiControl GetDetailEditControl()
        {
            detailEditDescriptor = GetMsDetailListDescriptor();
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
