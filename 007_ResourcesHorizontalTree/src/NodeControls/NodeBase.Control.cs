/*
 * Abstract base for each control in the tree's chain. Each control pairs a left part with a right
 * part, owns its own Node, keeps links to its neighbours, and owns a selector listing its child
 * nodes. A click on the left part runs the subclass handler and then raises LeftClicked. A click
 * on the right part opens the selector in the tree's popup form, placed below the tree and kept on
 * screen. Choosing an entry closes the popup and passes the node to HandleSelectedNode. While a
 * selector is open, hovering over another control moves the selector to that control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using Resources.HorizontalTree.NodeParts;
using Resources.HorizontalTree.Nodes;
using Resources.HorizontalTree.Selection;

namespace Resources.HorizontalTree.NodeControls {
    public abstract class NodeBaseControl : Control {
        private PartBase partLeft;
        private PartBase partRight;

        private NodeBaseControl nextControl;
        private NodeBaseControl previousControl;
        private Node node;

        /// <summary>
        /// InitializeComponent calls the abstract CreateLeft and CreateRight, so the subclass
        /// overrides run before the subclass constructor body.
        /// </summary>
        protected NodeBaseControl() {
            InitializeComponent();
            InitializeNode();
        }

        /// <summary>
        /// Must run after the control is added to the tree, because InitializePartRight reads
        /// HorizontalTree. The right part becomes a square whose side equals the left part's
        /// height, placed just right of the left part.
        /// </summary>
        internal virtual void Initialize() {
            partLeft.Location = new Point(0, 0);
            partRight.Size = new Size(partLeft.Size.Height, partLeft.Size.Height);
            partRight.Location = new Point(partLeft.Right, 0);

            CreateSelector();
            InitializePartRight();
        }

        /// <summary>
        /// With child nodes, the control is wide enough to include the right part and one pixel
        /// taller, and the selector is filled. Without them, the right part is hidden and the
        /// control is only as wide as the left part. This also reruns whenever the node's count
        /// changes.
        /// </summary>
        private void InitializePartRight() {
            if(HasSubNodes) {
                PartRight.Visible = true;
                Size = new Size(partRight.Right, partLeft.Size.Height + 1);
                if(selector.HorizontalTree == null) selector.HorizontalTree = this.HorizontalTree;
                selector.Populate();
                return;
            }
            
            PartRight.Visible = false;
            Size = new Size(partLeft.Right, partLeft.Size.Height);
        }

        public void ReArrange() {
        }

        protected PartBase PartLeft {
            get { return partLeft; }
        }

        protected PartBase PartRight {
            get { return partRight; }
        }

        private void InitializeComponent() {
            this.partRight = CreateRight();
            this.partLeft = CreateLeft();
            this.SuspendLayout();
            // 
            // pRight
            // 
            this.partRight.Name = "pRight";
            // 
            // pLeft
            // 
            this.partLeft.Name = "pLeft";
            this.partLeft.OtherPart = partRight;
            this.partRight.OtherPart = partLeft;
            // 
            // NodeControl
            // 
            this.Controls.Add(this.partRight);
            this.Controls.Add(this.partLeft);
            this.partLeft.PartClicked += new Resources.HorizontalTree.NodeParts.DelegateEnum.DelegatePartClicked(this.pLeft_PartClicked);
            this.partRight.PartClicked += new Resources.HorizontalTree.NodeParts.DelegateEnum.DelegatePartClicked(this.pRight_PartClicked);
            this.Name = "TextImageControl";
            this.ResumeLayout(false);
        }

        protected abstract PartBase CreateLeft();
        protected abstract PartBase CreateRight();


        public NodeBaseControl NextControl {
            get { return nextControl;}
            set { nextControl = value;}
        }

        public NodeBaseControl PreviousControl {
            get { return previousControl;}
            set { previousControl = value;}
        }

        internal HorizontalTreeControl HorizontalTree {
            get { return (HorizontalTreeControl)Parent; }
        }

        internal bool IsLastControl {
            get { return nextControl == null;}
        }

        /// <summary>
        /// Recurses to the tail first, so controls are removed from the parent last-to-first.
        /// Afterwards this control is the last one.
        /// </summary>
        internal void RemoveNextControl() {
            if(!IsLastControl) {
                nextControl.RemoveNextControl();
                Parent.Controls.Remove(nextControl);
                nextControl = null;
            }
        }

        internal NodeBaseControl GetLastControl() {
            if(IsLastControl) return this;
            return NextControl.GetLastControl();
        }

        /// <summary>
        /// Each control owns a fresh Node whose OwnerControl is the control itself.
        /// NodeLinksControl relies on this to route a selected node back to its control.
        /// </summary>
        private void InitializeNode() {
            this.node = new Node();
            node.OwnerControl = this;
            node.NodesCountChanged += new Resources.HorizontalTree.Nodes.DelegateEnum.DelegateNodesCountChanged(node_NodesCountChanged);
        }

        private void node_NodesCountChanged() {
            InitializePartRight();
        }

        internal Node Node {
            get { return node; }
        }

        internal NodeBase[] Nodes {
            get { return node.Nodes.ToArray();}
        }

        /// <summary>
        /// Copy does not touch OwnerControl, so the own node still points at this control.
        /// </summary>
        internal void SetNode(Node fromNode) {
            Node.Copy(fromNode, node);
        }

        protected bool HasSubNodes {
            get { return node.Nodes.Count > 0; }
        }

        private void pRight_PartClicked() {
            ShowSelector();
        }

        /// <summary>
        /// The subclass handler runs before LeftClicked, so the chain is already truncated when the
        /// tree rearranges.
        /// </summary>
        private void pLeft_PartClicked() {
            HandleLeftPartClicked();
            CallLeftClicked();
        }

        protected abstract void HandleLeftPartClicked();

        private void CallLeftClicked() {
            if(LeftClicked != null) LeftClicked(this);
        }

        internal event DelegateEnum.DelegateLeftClicked LeftClicked;

        /// <summary>
        /// Lets the links control's selector activate a hidden node's control as if its left part
        /// had been clicked.
        /// </summary>
        internal void ActivateFromRootControlSelector() {
            pLeft_PartClicked();
        }

        private SelectorControl selector;
        internal SelectorControl Selector {
            get { return selector; }
        }

        internal void CloseSelector() {
            selector.Visible = false;
            partRight.State = NodeParts.DelegateEnum.ControlPartStates.Normal;
        }

        protected void CreateSelector() {
            selector = new SelectorControl();
            selector.BaseParent = this;
            selector.Selected += new Selection.DelegateEnum.DelegateSelectorSelected(selector_Selected);
            selector.Canceled += new Selection.DelegateEnum.DelegateSelectorCanceled(selector_Canceled);
        }

        /// <summary>
        /// CloseSelector on the tree clears only the selector owner, so SelectionMode is reset here
        /// explicitly.
        /// </summary>
        private void selector_Canceled() {
            SetSelectorParentControl(false);
            this.HorizontalTree.CloseSelector();
            this.HorizontalTree.SelectionMode = false;
        }

        private void selector_Selected() {
            SetSelectorParentControl(false);
            this.HorizontalTree.CloseSelector();
            this.HorizontalTree.SelectionMode = false;
            HandleSelectedNode(selector.SelectedNode);
        }

        protected abstract void HandleSelectedNode(Node node);

        /// <summary>
        /// The popup opens only when there are child nodes. The control still becomes the selector
        /// owner, which closes any other selector and turns SelectionMode on. Capture keeps the
        /// selector receiving mouse moves outside its bounds.
        /// </summary>
        private void ShowSelector() {
            if(HasSubNodes) {
                SetSelectorParentControl(true);
                selector.Visible = true;
                selector.Capture = true;
            }

            this.HorizontalTree.ControlWithSelector = this;
        }

        /// <summary>
        /// Hiding only makes the popup invisible. Showing sizes it to the selector and sets X to
        /// the left part's right edge in ParentControlH coordinates plus that control's Left. Y is
        /// set to the tree's bottom + 1 + ParentControlH.Top + the caption height.
        /// </summary>
        private void SetSelectorParentControl(bool visible) {
            if(selector.HorizontalTree == null) return;

            selector.HorizontalTree.ParentControl.SuspendLayout();
            selector.HorizontalTree.ParentControl.Visible = visible;
            
            if(!visible) {
                selector.HorizontalTree.ParentControl.ResumeLayout();
                return;
            }

            selector.HorizontalTree.ParentControl.Size = selector.Size;
            Point location = new Point(PartLeft.Right, PartLeft.Bottom);
            location = General.Drawing.Point.TranslatePoint(PartLeft, this.HorizontalTree.ParentControlH, location);
            location.X += selector.HorizontalTree.ParentControlH.Left;
            location.Y = selector.HorizontalTree.Bottom + 1 + selector.HorizontalTree.ParentControlH.Top + SystemInformation.CaptionHeight;
            selector.HorizontalTree.ParentControl.Location = location;

            // If the popup's bottom passes the primary screen height, it moves up by the overflow.
            // For example, on a 1080-high screen a bottom of 1200 moves it up by 120. If that
            // would go above 0, it is pinned at 0, the scrollbar is turned on (widening it by 20
            // only the first time), and the height becomes the screen height.
            if(selector.HorizontalTree.ParentControl.Bottom > Screen.PrimaryScreen.Bounds.Height) {
                location.Y -= selector.HorizontalTree.ParentControl.Bottom - Screen.PrimaryScreen.Bounds.Height;
                if(location.Y < 0) {
                    location.Y = 0;
                    selector.HorizontalTree.ParentControl.Location = location;
                    if(!selector.ScrollAlwaysVisible) {
                        selector.ScrollAlwaysVisible = true;
                        selector.Width += 20;
                    }
                    selector.Height = Screen.PrimaryScreen.Bounds.Height;
                    selector.HorizontalTree.ParentControl.Size = selector.Size;
                }
                else {
                    selector.HorizontalTree.ParentControl.Location = location;
                    if(selector.ScrollAlwaysVisible) {
                        selector.ScrollAlwaysVisible = false;
                    }
                }
            }
            else {
                if(selector.ScrollAlwaysVisible) {
                    selector.ScrollAlwaysVisible = false;
                }
            }
            selector.HorizontalTree.ParentControl.ResumeLayout();
            selector.HorizontalTree.ParentControl.BringToFront();
        }

        /// <summary>
        /// Turns the part under the forwarded mouse point hot.
        /// </summary>
        internal void MouseMoveFromSelector(Point location) {
            PartBase childAtPoint = (PartBase)GetChildAtPoint(location);
            if(childAtPoint == null) return;
            
            childAtPoint.MouseEnter();
        }

        private bool mouseOver;
        public bool MouseOver {
            get { return mouseOver; }
            // Acts only in selection mode. Entering clears the current owner's hover flag and
            // opens this control's selector. Leaving resets the left part to Normal unless this
            // control owns the selector.
            set {
                mouseOver = value;
                if(HorizontalTree == null) return;
                if(!HorizontalTree.SelectionMode) return;

                if(value) {
                    HorizontalTree.ControlWithSelector.MouseOver = false;
                    ShowSelector();
                }
                else {
                    if(HorizontalTree.ControlWithSelector != this) {
                        partLeft.State = NodeParts.DelegateEnum.ControlPartStates.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Recurses through the tail, placing each next control at Right + 1 on the same Top, which
        /// leaves a one-pixel gap, and making each one visible.
        /// </summary>
        internal void SetLocation(Point location) {
            this.Location = location;
            if(!Visible) Visible = true;
            if(nextControl != null) nextControl.SetLocation(new Point(Right + 1, Top));
        }
    }
}
