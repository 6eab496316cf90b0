/*
 * Shows the Bnd21 bitmap as the background of this document part, adding no controls after the
 * base InitializeComponents runs.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Bnd21UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd21UiModelDecriptor(BdDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.Bnd21;
        }
    }
}
