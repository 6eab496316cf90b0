using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Layout of a release head: the common head layout with the release document's caption.
    /// </summary>
    public class MsReleaseHeadUiModelDescriptor : MsHeadUiModelDescriptorBase<MsHeadUiModelController<MsReleaseHead>>
    {
        public MsReleaseHeadUiModelDescriptor(IUiModelController controller)
            : base(controller as MsHeadUiModelController<MsReleaseHead>)
        {
        }

        protected override string OriginDocumentCaption => Klevas.Lang.GetString("IsvezimoDokumentas");
    }
}
