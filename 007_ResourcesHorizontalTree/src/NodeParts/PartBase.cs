/*
 * Base for the small owner-drawn parts of a tree node. A part paints a background effect for its
 * current state and moves between Normal, Hot and Pressed as the mouse enters and leaves. It
 * raises StateChanged and PartClicked for listeners. Each part expects its Parent to be a
 * NodeBaseControl, from which it reaches the owning HorizontalTreeControl for colors and selection
 * mode. Two parts can be linked through OtherPart, so one follows the other's state changes
 * through the abstract otherPart_StateChanged handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree.NodeParts {
    public abstract class PartBase:Control {

        /// <summary>
        /// When false, every background renderer returns at once, so only what a subclass draws on
        /// top appears.
        /// </summary>
        protected bool renderBackGroundEffect = true;


        protected PartBase() {
            SetCustonStyle();
            SetFixedSize(true);
            
        }

        /// <summary>
        /// Casts Parent, so this only works while the part sits inside a NodeBaseControl; with no
        /// parent the access throws.
        /// </summary>
        internal HorizontalTreeControl HorizontalTree {
            get { return ((NodeBaseControl)Parent).HorizontalTree; }
        }

        private void SetCustonStyle() {
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Selectable, false);
            // Allows a transparent BackColor, which matters in the Normal state, where
            // RenderBackground paints nothing.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// Fixed height and width keep automatic scaling from resizing the part.
        /// </summary>
        protected void SetFixedSize(bool set) {
            SetStyle(ControlStyles.FixedHeight, set);
            SetStyle(ControlStyles.FixedWidth, set);
        }

        protected override void OnPaint(PaintEventArgs pevent) {
            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            RenderBackground(pevent.Graphics);
        }

        internal event DelegateEnum.DelegateStateChanged StateChanged;        
        private DelegateEnum.ControlPartStates state = DelegateEnum.ControlPartStates.Normal;
        [System.ComponentModel.Browsable(false)]
        internal DelegateEnum.ControlPartStates State {
            get { return state; }
            // Setting State repaints and raises StateChanged. SetState alone only repaints, which
            // lets linked parts copy a state without notifying their own listeners.
            set {
                SetState(value);
                CallStateChanged();
            }
        }
        internal void SetState(DelegateEnum.ControlPartStates state) {
            this.state = state;
            Invalidate();
        }

        private void CallStateChanged() {
            StateChanged();
        }

        private void RenderBackground(Graphics g) {
            // Normal paints nothing. HotSelect uses the fixed Configuration colors rather than the
            // tree's hot colors.
            switch (state) {
                case DelegateEnum.ControlPartStates.Normal: break;
                case DelegateEnum.ControlPartStates.Hot: RenderHot(g); break;
                case DelegateEnum.ControlPartStates.Pressed: RenderPressed(g); break;
                case DelegateEnum.ControlPartStates.HotSelect: RenderHotImage(g); break;
            }
        }
        private void RenderNormal(Graphics g) {
        }

        private void RenderHot(Graphics g) {
            if (!renderBackGroundEffect) {
                return;
            }

            // Vertical gradient at 90 degrees, from the tree's low-opacity hot color at the top to
            // its high-opacity one at the bottom.
            using (LinearGradientBrush lgb = new LinearGradientBrush(this.ClientRectangle, this.HorizontalTree.HotColorMinOpacity, this.HorizontalTree.HotColorMaxOpacity, 90, false)) {
                g.FillRectangle(lgb, this.ClientRectangle);
            }
            // Width and height shrink by one so the border's right and bottom edges fall inside
            // the client area. The white inner line is inset one more pixel, giving a double
            // border.
            Rectangle rct = this.ClientRectangle;
            rct.Width -= 1;
            rct.Height -= 1;
            g.DrawPath(new Pen(Brushes.Black), General.Drawing.Rectangle.GetBorderPath(rct));
            rct.Inflate(-1, -1);
            g.DrawPath(new Pen(Brushes.White), General.Drawing.Rectangle.GetBorderPath(rct));
        }
        private void RenderHotImage(Graphics g) {
            if (!renderBackGroundEffect) {
                return;
            }

            using (LinearGradientBrush lgb = new LinearGradientBrush(this.ClientRectangle, Configuration.HotImageColorTransparent, Configuration.HotImageColorToUse, 90, false)) {
                g.FillRectangle(lgb, this.ClientRectangle);
            }
            Rectangle rct = this.ClientRectangle;
            rct.Width -= 1;
            rct.Height -= 1;
            g.DrawPath(new Pen(Brushes.Black), General.Drawing.Rectangle.GetBorderPath(rct));
            rct.Inflate(-1, -1);
            g.DrawPath(new Pen(Brushes.White), General.Drawing.Rectangle.GetBorderPath(rct));
        }

        private void RenderPressed(Graphics g) {
            if (!renderBackGroundEffect) {
                return;
            }
            // Pressed uses a flat fill instead of a gradient, and for its inner line it draws the
            // gray path from CreateFromRectangleLeftTop instead of the white border.
            g.FillRectangle(this.HorizontalTree.HotColorBrush, ClientRectangle);
            Rectangle rct = this.ClientRectangle;
            rct.Width -= 1;
            rct.Height -= 1;
            g.DrawPath(new Pen(Brushes.Black), General.Drawing.Rectangle.GetBorderPath(rct));
            rct.Inflate(-1, -1);
            g.DrawPath(new Pen(Brushes.Gray), General.Drawing.Rectangle.CreateFromRectangleLeftTop(rct));
        }
        
        public NodeBaseControl BaseParent {
            get { return (NodeBaseControl)this.Parent; }
        }

        /// <summary>
        /// The same tree as HorizontalTree, reached through BaseParent.
        /// </summary>
        public HorizontalTreeControl AddressBar {
            get { return BaseParent.HorizontalTree; }
        }

        protected void CallPartClicked() {
            PartClicked();
        }
        
        internal event DelegateEnum.DelegatePartClicked PartClicked;

        /// <summary>
        /// Marks the parent node as hovered. In the tree's selection mode the part shows Pressed
        /// rather than Hot, then the tree is told the mouse is over it.
        /// </summary>
        internal void MouseEnter() {
            BaseParent.MouseOver = true;
            if (AddressBar.SelectionMode) {
                this.State = DelegateEnum.ControlPartStates.Pressed;
            }
            else {
                this.State = DelegateEnum.ControlPartStates.Hot;
            }
            AddressBar.MouseIsOver = true;
        }
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            MouseEnter();
        }
        /// <summary>
        /// In selection mode the Pressed state is kept after the mouse leaves; only outside
        /// selection mode does the part fall back to Normal.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            BaseParent.MouseOver = false;
            if (AddressBar!=null) {
                if (!AddressBar.SelectionMode) {
                    this.State = DelegateEnum.ControlPartStates.Normal;
                }
                AddressBar.MouseIsOver = false;
            }
        }

        private PartBase otherPart;
        public PartBase OtherPart {
            get { return otherPart; }
            // Each assignment subscribes to the new part's StateChanged. A subscription on a
            // previously assigned part is left in place.
            set { 
                otherPart = value;
                otherPart.StateChanged+=new DelegateEnum.DelegateStateChanged(otherPart_StateChanged);
            }
        }

        /// <summary>
        /// Runs whenever the linked OtherPart's State property is set; each subclass decides how to
        /// mirror that state.
        /// </summary>
        protected abstract void otherPart_StateChanged();
    }
}
