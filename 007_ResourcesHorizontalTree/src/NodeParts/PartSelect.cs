/*
 * Drop-down arrow part. It paints the base state background, then centers an arrow image chosen by
 * state. A mouse press always sets Pressed. On release it raises PartClicked, unless the part was
 * already Pressed before the press; in that case it only returns to Hot. When linked to another
 * part, it copies that part's state without raising its own StateChanged.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree.NodeParts {
    public class PartSelect:PartBase {
        /// <summary>
        /// dropImage is a clone of the resource rotated 270 degrees, while dropedImage keeps the
        /// resource's orientation. Both are static and shared by every instance.
        /// </summary>
        static PartSelect() {
            dropedImage = Resources.HorizontalTree.Properties.Resources.DisplaySelector;
            dropImage = (Bitmap)dropedImage.Clone();
            dropImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }

        protected static Bitmap dropImage;
        protected static Bitmap dropedImage;

        


        public PartSelect():base() {

            
        }        

        protected override void OnPaint(PaintEventArgs pevent) {            
            base.OnPaint(pevent);
            RenderImage(pevent.Graphics);
        }

        protected virtual Image GetImageToDraw() {
            Image img = null;
            switch (this.State) {
                case DelegateEnum.ControlPartStates.Hot:
                    img = dropImage;
                    break;
                case DelegateEnum.ControlPartStates.Normal:
                    img = dropImage;
                    break;
                case DelegateEnum.ControlPartStates.Pressed:
                    img = dropedImage;
                    break;
            }
            return img;
        }

        private void RenderImage(Graphics g) {
            // The destination is dropImage's size centered in the client area. DrawImageUnscaled
            // then draws the chosen image at that position at its own size.
            Rectangle destRect = Resources.HorizontalTree.General.Drawing.Rectangle.CenterRectangles(new Rectangle(Point.Empty, dropImage.Size), this.ClientRectangle);
            Image imgToDraw = GetImageToDraw();
            g.DrawImageUnscaled(imgToDraw, destRect);            
        }

        DelegateEnum.ControlPartStates stateBeforeDown = DelegateEnum.ControlPartStates.Normal;
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Remembers the state from before the press so OnMouseUp can tell a fresh press from a
            // press on a part that was already Pressed.
            this.stateBeforeDown = this.State;
            this.State = DelegateEnum.ControlPartStates.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (this.stateBeforeDown == DelegateEnum.ControlPartStates.Pressed) {
                this.State = DelegateEnum.ControlPartStates.Hot;
                return;
            }
            CallPartClicked();
        }

        /// <summary>
        /// Uses SetState instead of State, so copying the linked part's state repaints this part
        /// without raising its StateChanged. A HotSelect state on the other part is not copied.
        /// </summary>
        protected override void otherPart_StateChanged() {
            switch (OtherPart.State) {
                case DelegateEnum.ControlPartStates.Normal: SetState(DelegateEnum.ControlPartStates.Normal); break;
                case DelegateEnum.ControlPartStates.Hot: SetState(DelegateEnum.ControlPartStates.Hot); break;
                case DelegateEnum.ControlPartStates.Pressed: SetState(DelegateEnum.ControlPartStates.Pressed); break;
                case DelegateEnum.ControlPartStates.HotSelect: break;
            }
        }
    }
}
