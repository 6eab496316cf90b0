/*
 * Plugs the storage head into the package manager the same way as the release head item. The base
 * class holds the shared logic and asks these overrides for captions and for a fresh edit or
 * preview form.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.APS
{
    /// <summary>
    /// A storage head in the package manager.
    /// </summary>
    public class MsStorageHeadUiDispatcherItem : MsHeadUiDispatcherItemBase<MsStorageHead>
    {
        public MsStorageHeadUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        protected override string CaptionWithoutNumber => Lang.GetString("Ivezimo");

        /// <summary>
        /// Same key as CaptionWithoutNumber, so the caption does not change when a number is shown.
        /// </summary>
        protected override string CaptionWithNumberPrefix => Lang.GetString("Ivezimo");

        protected override UiModelSimpleEditForm GetMsHeadEditUiModelForm() => new MsStorageHeadEditUiModelForm();

        protected override MsHeadPreviewUiModelFormBase<MsStorageHead> GetMsHeadPeviewUiModelForm() => new MsStorageHeadPreviewUiModelForm(this);
    }
}
