using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Vd
{
    /// <summary>
    /// The value declaration (VD) form of a declaration: its header section has a controller of
    /// its own over the declaration's VD header.
    /// </summary>
    public class VdDocumentUiModelController : BdDocumentPartUiModelController<BDDocument>
    {
        private VdHeaderUiModelController vdHeaderUiModelController;

        public VdDocumentUiModelController()
        {
        }

        public VdDocumentUiModelController(Factory factory, BDDocument dataSource) : base(null, factory, dataSource)
        {
            vdHeaderUiModelController = new VdHeaderUiModelController(factory, dataSource?.VDHeader);
            vdHeaderUiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            vdHeaderUiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);
        }

        public VdHeaderUiModelController VdHeaderUiModelController => vdHeaderUiModelController;

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            VdHeaderUiModelController?.UpdateScreenElements();
        }
    }
}
