using Fendezo.Muitine.Warehouse.StorageHead;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a storage head: the head above, its goods lines below (a viewing and
    /// an editing list).
    /// </summary>
    public class MsStorageHeadPreviewUiModelForm : MsHeadDetailListPreviewUiModelFormBase<MsStorageHead>
    {
        public MsStorageHeadPreviewUiModelForm(MsHeadUiDispatcherItemBase<MsStorageHead> dispatcherItem) : base(dispatcherItem)
        {
        }

        protected override MsHeadViewerEditorUiModelUserControlBase<MsStorageHead> GetHeaderViewerControl()
        {
            var control = new MsStorageHeadViewerEditorUiModelUserControl(Controller as MsHeadUiModelController<MsStorageHead>, this);
            control.Initialize(Factory);
            return control;
        }

        protected override WarehouseDetailsListDescriptorBase GetMsDetailListDescriptor()
        {
            var descriptor = new MsStorageDetailListForPreviewUiModelDescriptor(() => msHead as MsStorageHead);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
