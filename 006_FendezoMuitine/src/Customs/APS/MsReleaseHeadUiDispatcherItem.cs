/*
 * Plugs the release head into the package manager. MsHeadUiDispatcherItemBase does the shared work
 * and calls these overrides for the captions and for the edit and preview forms.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.APS
{
    /// <summary>
    /// A release head (waybill) in the package manager.
    /// </summary>
    public class MsReleaseHeadUiDispatcherItem : MsHeadUiDispatcherItemBase<MsReleaseHead>
    {
        public MsReleaseHeadUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        protected override string CaptionWithoutNumber => Lang.GetString("IsvezimoVaztarastis");

        /// <summary>
        /// Uses the same localized key as CaptionWithoutNumber, so the prefix and the plain caption
        /// read alike.
        /// </summary>
        protected override string CaptionWithNumberPrefix => Lang.GetString("IsvezimoVaztarastis");

        protected override UiModelSimpleEditForm GetMsHeadEditUiModelForm() => new MsReleaseHeadEditUiModelForm();

        /// <summary>
        /// Each call builds a new form; only the preview form is handed this item.
        /// </summary>
        protected override MsHeadPreviewUiModelFormBase<MsReleaseHead> GetMsHeadPeviewUiModelForm() => new MsReleaseHeadPreviewUiModelForm(this);
    }
}
