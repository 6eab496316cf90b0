/*
 * Selector arrow variant that, in the Normal and Hot states, draws a third image whenever the tree
 * reports hidden nodes: the unrotated arrow turned a quarter turn. Otherwise it draws like
 * PartSelect.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Resources.HorizontalTree.NodeControls;
using Resources.HorizontalTree.General.Drawing;

namespace Resources.HorizontalTree.NodeParts {
    public class PartLinkSelect : PartSelect {
        /// <summary>
        /// Reading PartSelect.dropedImage runs PartSelect's static constructor first, so the clone
        /// comes from the loaded image. Cloning keeps the rotation from changing the shared bitmap.
        /// </summary>
        static PartLinkSelect() {
            PartLinkSelect.hiddenImage = (Bitmap)PartSelect.dropedImage.Clone();
            hiddenImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }

        private static Bitmap hiddenImage;

        public PartLinkSelect():base() {
        }

        protected override Image GetImageToDraw() {
            Image img = null;
            // HotSelect and any other state leave img null.
            switch(this.State) {
                case DelegateEnum.ControlPartStates.Hot:
                    if (!HorizontalTree.HasHiddenNodes) {
                        img = dropImage;
                    } else {
                        img = hiddenImage;
                    }
                    break;
                case DelegateEnum.ControlPartStates.Normal:
                    if (!HorizontalTree.HasHiddenNodes) {
                        img = dropImage;
                    }
                    else {
                        img = hiddenImage;
                    }
                    break;
                case DelegateEnum.ControlPartStates.Pressed:
                    img = dropedImage;
                    break;
            }
            return img;
        }
    }
}
