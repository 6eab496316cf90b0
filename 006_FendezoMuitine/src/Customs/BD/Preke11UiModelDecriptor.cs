/*
 * Sets up one goods part of the BD document form. It keeps the base part layout and only sets the
 * Prk11 bitmap resource as the background, sharing the BD document controller type with the other
 * goods parts.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Preke11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Preke11UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {

        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.Prk11;
        } 
    }
}
