using Fendezo.Muitine.Warehouse.ReleaseHead;
using Fendezo.Muitine.Warehouse.StorageHead;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a release head: the head above, its goods lines below (a viewing and
    /// an editing list).
    /// </summary>
    public class MsReleaseHeadPreviewUiModelForm : MsHeadDetailListPreviewUiModelFormBase<MsReleaseHead>
    {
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
            return descriptor;
        }
    }
}
