/*
 * Draws the owning node's image, or a shared default bitmap when the node has none, centered in
 * the part. Mouse down sets the Pressed state, and mouse up sets Hot and calls CallPartClicked.
 * The part also copies some states of its linked part.
 */
using System.Drawing;
using System.Windows.Forms;
using Resources.HorizontalTree.NodeControls;
using Resources.HorizontalTree.General.Handlers;

namespace Resources.HorizontalTree.NodeParts
{
    public class PartLinksImage : PartBase
    {
        #region properties
        /// <summary>
        /// Loaded once by the static constructor and shared by every instance.
        /// </summary>
        static private Bitmap rootImageDefault;
        internal Image RootImage
        {
            // The parent must be a NodeLinksControl, or this cast throws.
            get { return ((NodeLinksControl)Parent).Node.Image; }
        }

        #endregion

        #region constructor
        static PartLinksImage()
        {
            rootImageDefault = (Bitmap)Properties.Resources.DisplaySelector;
        }

        public PartLinksImage()
        {
            this.renderBackGroundEffect = false;
        }
        #endregion

        #region methods

        protected override void  OnPaint(PaintEventArgs pevent)
        {
 	         base.OnPaint(pevent);

            RenderImage(pevent.Graphics);
        }

        private void RenderImage(Graphics g)
        {
            Image imageToDraw = RootImage == null ? PartLinksImage.rootImageDefault : RootImage;

            // The rectangle has the image's own size, so the image is not scaled, only positioned.
            Rectangle renderRec = General.Drawing.Rectangle.CenterRectangles(new Rectangle(Point.Empty, imageToDraw.Size), this.ClientRectangle);

            // A one-pixel shift while pressed makes the image look pushed in.
            if (base.State == DelegateEnum.ControlPartStates.Pressed)
            {
                renderRec.X += 1;
                renderRec.Y += 1;
            }

            g.DrawImage(imageToDraw, renderRec);
        }
      

        protected override void OnMouseDown(MouseEventArgs e)
        {
 	         base.OnMouseDown(e);

             this.State = DelegateEnum.ControlPartStates.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
 	          base.OnMouseUp(e);

              // The state becomes Hot, not Normal, before the click callback runs.
              this.State = DelegateEnum.ControlPartStates.Hot;

              this.CallPartClicked();
        }

        #endregion

        #region part changed

        /// <summary>
        /// Normal and Hot on the other part both give Normal here, so its hover never highlights
        /// this part; Pressed is copied, and HotSelect keeps the current state.
        /// </summary>
        protected override void otherPart_StateChanged()
        {
            switch (this.OtherPart.State)
            {
                case DelegateEnum.ControlPartStates.Normal:
                     this.SetState(DelegateEnum.ControlPartStates.Normal);
                    break;
                case DelegateEnum.ControlPartStates.Hot:
                    this.SetState(DelegateEnum.ControlPartStates.Normal);
                    break;
                case DelegateEnum.ControlPartStates.Pressed:
                    this.SetState(DelegateEnum.ControlPartStates.Pressed);
                    break;
                case DelegateEnum.ControlPartStates.HotSelect:
                    break;
            }
        }

        #endregion
    }
}
