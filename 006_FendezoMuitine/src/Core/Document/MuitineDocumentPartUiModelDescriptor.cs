/*
 * Builds a document part's container the way the base descriptor does, then, when a background
 * image is set, paints that image on the container and sizes the container to match it.
 */
namespace Fendezo.Muitine.Core.Document
{
    using Fendezo.Klevas.Core.Controls;
    using System.Drawing;

    public class MuitineDocumentPartUiModelDescriptor<T> : MuitineDocumentUiModelDescriptor<T>
        where T : IUiModelController, new()
    {
        protected Image BackgroundImage
        {
            get;
            set;
        }

        public MuitineDocumentPartUiModelDescriptor(T controller) : base(controller)
        { }

        public MuitineDocumentPartUiModelDescriptor()
        { }

        public override IUiControl GetControl()
        {
            var container = base.GetControl() as IUiContainer;
            if (BackgroundImage != null)
            {
                container.BackgroundImage = BackgroundImage;
                // The image size replaces the size the base computed from the children's furthest
                // right and bottom edges.
                container.Size = BackgroundImage.Size;
            }
            return container;
        }
    }
}
