/*
 * Builds the goods part of a warehouse head preview. The controller is a MsHeadUiModelController
 * of the same head type, and the viewing and editing lists each get their own descriptor from
 * GetMsDetailListDescriptor. The summary is an empty panel, and a refresh reloads both lists.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The package form of a warehouse head whose goods lines show in a viewing and an editing
    /// list, both made by GetMsDetailListDescriptor.
    /// </summary>
    public abstract class MsHeadDetailListPreviewUiModelFormBase<T> : MsHeadPreviewUiModelFormBase<T> where T : MsHead, new()
    {
        /// <summary>
        /// These are kept so RefreshAllListDescriptorData can reach the lists. Each stays null
        /// until its control is asked for. Asking again replaces it, and the earlier list is then
        /// no longer refreshed.
        /// </summary>
        private WarehouseDetailsListDescriptorBase detailViewDescriptor;
        private WarehouseDetailsListDescriptorBase detailEditDescriptor;

        protected MsHeadDetailListPreviewUiModelFormBase(MsHeadUiDispatcherItemBase<T> dispatcherItem) : base(dispatcherItem)
        {
        }

        protected override IMsHeadUiModelControllerBase GetMsHeadUiModelController(Factory factory, MuitineDocumentHead document)
        {
            return new MsHeadUiModelController<T>(factory, document);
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
            // The null checks let a refresh arrive before either list exists.
            detailViewDescriptor?.PerformRefreshData();
            detailEditDescriptor?.PerformRefreshData();
        }
    }
}
