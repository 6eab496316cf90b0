/*
 * Hosts a left-to-right chain of node controls. A fixed links control sits at X = 0, followed by
 * NodeControls linked through NextControl and PreviousControl. Adding a node appends a control and
 * activates it at once. Activation raises NodeActivated and rearranges the chain. When the
 * controls no longer fit, the leftmost NodeControls are moved off-screen, hidden, and their nodes
 * are placed at the front of the links node, so they can still be picked from its selector. The
 * class also tracks which control has its selector open, and it builds the brushes and pens that
 * the parts paint with.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resources.HorizontalTree.NodeParts;
using Resources.HorizontalTree.General.Math;
using Resources.HorizontalTree.NodeControls;
using Resources.HorizontalTree.Nodes;

namespace Resources.HorizontalTree {
    public class HorizontalTreeControl : UserControl {
        private NodeLinksControl linksControl;
        /// <summary>
        /// The first NodeControl drawn right after the links control. Every control between the
        /// links control and this one is hidden.
        /// </summary>
        private NodeControl afterLinksVisibleControl;
        /// <summary>
        /// The control whose selector is open, or null when no selector is open.
        /// </summary>
        private NodeBaseControl controlWithSelector;
        private bool selectionMode;
        private NodeSeperator hiddenSeperator = new NodeSeperator();

        /// <summary>
        /// Colors and the fixed height are set before the links control is created, because
        /// NodeLinksControl.Initialize sizes its image part from this control's MinimumSize.Height.
        /// </summary>
        public HorizontalTreeControl() {
            SetColors();
            SetMinimumControlHeight();
            this.Size = new Size(200, 20);
            InitializeLinksControl();
        }

        internal bool HasHiddenNodes {
            get { return LinksNode.HasHiddenNodes; }
        }

        /// <summary>
        /// The control is added to Controls before Initialize runs, because node controls find the
        /// tree through their Parent.
        /// </summary>
        private void InitializeLinksControl() {
            linksControl = new NodeLinksControl();
            this.Controls.Add(linksControl);
            linksControl.Initialize();
            linksControl.SetLocation(Point.Empty);
        }

        private Form selectorForm;

        public Control ParentControlH {
            get {
                Control ctrl = Parent;
                while(ctrl == null && ctrl != null) {
                    ctrl = ctrl.Parent;
                }
                return ctrl;
            }
        }

        /// <summary>
        /// Lazily creates a borderless form of zero size that does not show in the taskbar.
        /// SetSelectorParentControl later resizes, positions and shows it through ParentControl.
        /// </summary>
        public virtual Form SelectorForm {
            get {
                if(selectorForm == null) {
                    selectorForm = new Form();
                    selectorForm.AutoSize = false;
                    selectorForm.FormBorderStyle = FormBorderStyle.None;
                    selectorForm.ShowInTaskbar = false;
                    selectorForm.Size = new Size(0, 0);
                }
                return selectorForm;
            }
        }

        public virtual Control ParentControl {
            get { return SelectorForm; }
        }

        private NodeBaseControl GetLastControl {
            get { return linksControl.GetLastControl();}
        }

        /// <summary>
        /// Controls.Add runs before Initialize, because Initialize reads HorizontalTree (the
        /// Parent) to populate the selector. SetNode copies the given node's data into the
        /// control's own node.
        /// </summary>
        public void AddNodeControl(Node node) {

            NodeControl tic = new NodeControl();
            NodeBaseControl last = GetLastControl;
            last.NextControl = tic;
            this.Controls.Add(tic);
            tic.SetNode(node);
            tic.Initialize();
            tic.LeftClicked += new Resources.HorizontalTree.NodeControls.DelegateEnum.DelegateLeftClicked(tic_LeftClicked);

            tic.SetLocation(new Point(last.Right , 0));

            tic.PreviousControl = last;
            // A count of 2 means only the links control and this new control exist, so the first
            // node control becomes the first visible one.
            if(this.Controls.Count == 2) afterLinksVisibleControl = tic;
            // The new control is activated straight away. This raises NodeActivated and rearranges
            // the chain.
            tic_LeftClicked(tic);
        }

        /// <summary>
        /// Walks backward from the last control, adding widths while the running total plus the
        /// previous control's width stays below the space left of the links control. For example, a
        /// tree 200 wide with links 20 leaves 180. With node widths 60, 70 and 80, the total starts
        /// at 80, then 80 + 70 = 150 is accepted, then 150 + 60 = 210 stops the walk, so the
        /// 70-wide control is returned. The last control is returned even when it alone is wider
        /// than the space.
        /// </summary>
        private NodeControl GetControlToShowAfterRoot() {
            int width = this.Width;
            width -= linksControl.Width;

            NodeBaseControl last = GetLastControl;
            int totalControlsWidth = last.Width;
            NodeBaseControl ctrl = last;
            while(!(ctrl.PreviousControl is NodeLinksControl) &&
                totalControlsWidth + ctrl.PreviousControl.Width < width) {
                totalControlsWidth += ctrl.PreviousControl.Width;
                ctrl = ctrl.PreviousControl;
            }
            return (NodeControl)ctrl;
        }

        /// <summary>
        /// Sums widths along the chain starting at the links control.
        /// </summary>
        private int GetWidthOfAllControls() {
            NodeBaseControl control = this.linksControl;
            int width = control.Width;
            while(control.NextControl != null) {
                control = control.NextControl;
                width += control.Width;
            }
            return width;
        }

        /// <summary>
        /// Sums widths along the chain starting at the first visible node control.
        /// </summary>
        private int GetWidthOfVisibleControls() {
            NodeBaseControl control = this.afterLinksVisibleControl;
            int width = control.Width;
            while(control.NextControl != null) {
                control = control.NextControl;
                width += control.Width;
            }
            return width;
        }


        /// <summary>
        /// When the first visible control is unchanged, only the links control is repainted.
        /// Otherwise the hidden list is rebuilt from scratch.
        /// </summary>
        private void ReArrangeControls() {
            NodeControl afterLinksControl = GetControlToShowAfterRoot();
            if(afterLinksControl == afterLinksVisibleControl) {
                linksControl.Invalidate(true);
                return;
            }

            this.LinksNode.Suspend();
            this.LinksNode.RemoveAllHidden();
            afterLinksVisibleControl = afterLinksControl;
            // SetLocation places the new first visible control and chains through every following
            // control, making each one visible again.
            afterLinksVisibleControl.SetLocation(new Point(linksControl.Right,0));

            // Walks back to the links control, parking each control at (-1000, -1000), hiding it
            // and listing its node. Because AddHidden inserts at index 0, the hidden nodes end up
            // in left-to-right order.
            NodeBaseControl ctrl = afterLinksVisibleControl.PreviousControl;
            while(!(ctrl is NodeLinksControl)) {
                ctrl.Location = new Point(-1000, -1000);
                ctrl.Visible = false;
                this.LinksNode.AddHidden(ctrl.Node);
                ctrl = ctrl.PreviousControl;
            }
            this.LinksNode.Resume();
            this.linksControl.Invalidate(true);
        }

        /// <summary>
        /// The constructor's Size assignment fires this before linksControl exists. With no node
        /// controls there is nothing to arrange.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            if(this.linksControl == null) return;
            if(linksControl.NextControl == null) return;

            ReArrangeControls();
        }

        /// <summary>
        /// For a NodeControl, the controls after the clicked one were already removed in
        /// HandleLeftPartClicked before this runs.
        /// </summary>
        void tic_LeftClicked(NodeBaseControl control) {
            CallNodeActivated(control.Node);
            ReArrangeControls();
        }

        internal void CloseSelector() {
            if(controlWithSelector != null) controlWithSelector.CloseSelector();
            controlWithSelector = null;
        }

        /// <summary>
        /// Assigning the current value does nothing. Otherwise the previous selector is closed
        /// first. SelectionMode stays true while some control owns the selector, which lets
        /// hovering switch selectors.
        /// </summary>
        internal NodeBaseControl ControlWithSelector {
            get { return controlWithSelector; }
            set {
                if(controlWithSelector == value) return;
                CloseSelector();

                controlWithSelector = value;
                SelectionMode = !(controlWithSelector == null);

            }
        }

        internal bool SelectionMode {
            get { return selectionMode; }
            set { selectionMode = value; }
        }

        private Node rootNode;
        [Browsable(false)]
        [DefaultValue(typeof(Node), null)]
        public Node RootNode {
            get { return rootNode; }
            // Removes every node control after the links control, then builds and activates a
            // control for the new root.
            set {
                linksControl.RemoveNextControl();
                afterLinksVisibleControl = null;
                rootNode = value;
                AddNodeControl(rootNode);
            }
        }

        [Browsable(false)]
        public Node LinksNode {
            get { return linksControl.Node;}
        }

        [Browsable(false)]
        public override Size MinimumSize {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        [Browsable(false)]
        public override Size MaximumSize {
            get { return base.MaximumSize; }
            set { base.MaximumSize = value; }
        }


        /// <summary>
        /// Takes the larger of the text height of "H" and the DisplaySelector image height, adds
        /// Configuration.Margin, and rounds up to an even number. For example, a sum of 21 becomes
        /// 22.
        /// </summary>
        private int GetMinimumHeight() {
            Size measuredString;
            using(Graphics g = Graphics.FromHwnd(this.Handle)) {
                measuredString = g.MeasureString("H", Font).ToSize();
            }
            int height = measuredString.Height < Properties.Resources.DisplaySelector.Size.Height ? Properties.Resources.DisplaySelector.Size.Height : measuredString.Height;
            height += Configuration.Margin;
            int tp = 0;
            Math.DivRem(height, 2, out tp);
            if(tp != 0) height++;
            return height;
        }

        /// <summary>
        /// The minimum and maximum heights are equal, so the height is fixed. The width is capped
        /// at 3000.
        /// </summary>
        private void SetMinimumControlHeight() {
            int height = GetMinimumHeight();
            base.MinimumSize = new Size(0, height);
            base.MaximumSize = new Size(3000, height);
        }


        /// <summary>
        /// The selector captures the mouse, so its moves are passed here. They are forwarded,
        /// translated into child coordinates, to the node control under the point, unless that
        /// control owns the open selector.
        /// </summary>
        internal void MouseMoveFromSelector(Point location) {
            if(!this.ClientRectangle.Contains(location)) return;
            Control ctrl = this.GetChildAtPoint(location);
            if(!(ctrl is NodeBaseControl)) return;
            
            NodeBaseControl childAtPoint = (NodeBaseControl)this.GetChildAtPoint(location);
            if(childAtPoint == null) return;
            
            if(childAtPoint == this.controlWithSelector) return;
            childAtPoint.MouseMoveFromSelector(General.Drawing.Point.TranslatePoint(this, childAtPoint, location));
        }

        private bool mouseIsOver;
        internal bool MouseIsOver {
            get { return mouseIsOver; }
            set { mouseIsOver = value; }
        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            MouseIsOver = true;
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            MouseIsOver = false;
        }

        public event DelegateEnum.DelegateNodeActivated NodeActivated;

        /// <summary>
        /// The links node takes the activated node's image before subscribers are notified.
        /// </summary>
        private void CallNodeActivated(Node node) {
            LinksNode.Image = node.Image;
            if(NodeActivated != null) NodeActivated(node);
        }

        private Color hotColor = Color.PaleTurquoise;
        [Category("Tree Appearance")]
        [DefaultValue(typeof(Color), "PaleTurquoise")]
        public Color HotColor {
            get { return hotColor; }
            set { 
                hotColor = value;
                SetColors();
            }
        }

        private Color selectorBackColor = Color.WhiteSmoke;
        [Category("Tree Appearance")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public Color SelectorBackColor {
            get { return selectorBackColor; }
            set {
                selectorBackColor = value;
                SetColors();
            }
        }

        private Color hotColorMinOpacity;
        internal Color HotColorMinOpacity {
            get { return hotColorMinOpacity; }
        }

        private Color hotColorMaxOpacity;
        internal Color HotColorMaxOpacity {
            get { return hotColorMaxOpacity; }
        }

        private Brush hotColorBrush;
        internal Brush HotColorBrush {
            get { return hotColorBrush; }
        }

        private Pen hotColorPen;
        internal Pen HotColorPen {
            get { return hotColorPen; }
        }

        private Brush selectorBackBrush;
        internal Brush SelectorBackBrush {
            get { return selectorBackBrush; }
        }

        private Pen linePen;
        internal Pen LinePen {
            get { return linePen; }
        }

        /// <summary>
        /// Rebuilds every brush and pen from the current colors. It runs in the constructor and in
        /// each color setter. The alpha values come from Configuration.MinimumOpacity and
        /// Configuration.MaximumOpacity.
        /// </summary>
        private void SetColors() {
            hotColorMinOpacity = Color.FromArgb(Configuration.MinimumOpacity, HotColor);
            hotColorMaxOpacity = Color.FromArgb(Configuration.MaximumOpacity, HotColor);
            hotColorBrush = new SolidBrush(hotColorMaxOpacity);
            hotColorPen = new Pen(hotColorBrush, 1.0f);
            selectorBackBrush = new SolidBrush(selectorBackColor);
            linePen = new Pen(Brushes.Gray, 1.0f);
        }
    }
}
