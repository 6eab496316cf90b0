/*
 * Lays out a goods part of the BD document with the base part layout, then picks its background
 * from the header's D001 value.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Preke14UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Preke14UiModelDecriptor(BdDocumentUiModelController controller) : base(controller)
        {

        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            const string im = "IM";
            // Only an exact, case-sensitive "IM" selects Prk14_im; every other value gets
            // Prk14_ek.
            if ((string)controller.DataSource.Header.D001 == im)
                this.BackgroundImage = BitmapResources.Prk14_im;
            else
                this.BackgroundImage = BitmapResources.Prk14_ek;
        }
    }
}
