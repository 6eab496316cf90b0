/*
 * Describes a BD document part whose components are the base ones drawn over the Mokn bitmap
 * background.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
    public class MokestUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public MokestUiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.Mokn;
        }
    }
}
