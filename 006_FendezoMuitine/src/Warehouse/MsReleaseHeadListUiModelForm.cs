/*
 * A list form for MsReleaseHead records. Opening a record builds a storage edit form around a new
 * MsReleaseDetail, and the list is described by the release archive descriptor.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

using System.Net.Http;

namespace Fendezo.Muitine.Warehouse
{
    public class MsReleaseHeadListUiModelForm : WarehouseListUiModelForm<MsReleaseHead>
    {
        /// <summary>
        /// The edit arguments are ignored, and each opened form gets a fresh MsReleaseDetail.
        /// </summary>
        public MsReleaseHeadListUiModelForm()
            : base(args => new MsStorageListUiModelForm<MsReleaseHead>(new MsReleaseDetail()),
                  (formGetter) => new MsReleaseHeadArchiveListUiModelDescriptor(formGetter))
        {
            SetFormCaption();
        }

        protected override void SetFormCaption()
        {
            Text = Lang.GetString("IsvezimoVaztarasciai");
        }
    }
}
