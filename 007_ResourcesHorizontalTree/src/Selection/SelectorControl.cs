/*
 * Owner-drawn list box that shows nodes and separators as a drop-down. Assigning HorizontalTree
 * adds the list to the tree's ParentControl, or to the tree itself, and takes the tree's colors.
 * Populate fills the list from BaseParent's nodes and sizes it to fit. Moving the mouse highlights
 * the row under the pointer; clicking a node stores it in SelectedNode and raises Selected. A
 * press outside the client area raises Canceled, and moves outside the list are passed to the tree
 * in the tree's coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Resources.HorizontalTree.Nodes;
using Resources.HorizontalTree.NodeControls;

namespace Resources.HorizontalTree.Selection {
    public class SelectorControl:ListBox {

        private HorizontalTreeControl horizontalTree;
        public HorizontalTreeControl HorizontalTree {
            get { return horizontalTree; }
            set {
                // Pens, brushes and hot colors used for drawing all come from this tree, so it
                // must be set before any item is drawn.
                horizontalTree = value;
                this.BackColor = horizontalTree.SelectorBackColor;
                if (horizontalTree.ParentControl!=null) {
                    horizontalTree.ParentControl.Controls.Add(this);
                }
                else {
                    horizontalTree.Controls.Add(this);
                }
            }
        }

        private NodeBaseControl baseParent;
        public NodeBaseControl BaseParent {
            get { return baseParent; }
            set { baseParent = value; }
        }

        private SolidBrush sbBack = new SolidBrush(Color.FromArgb(100, Color.LightGray));
        /// <summary>
        /// Set by AddNodes. When true, every row reserves an image column, even rows whose node has
        /// no image, so the text lines up.
        /// </summary>
        private bool itemsHaveImage = false;
        private Node selectedNode;

        public SelectorControl():base() {
            this.BackColor = Color.WhiteSmoke;
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.Visible = false;
        }

        internal void Populate() {
            this.Items.Clear();
            // Clears first, so repeated calls do not duplicate rows. BaseParent must be set
            // beforehand.
            AddNodes(baseParent.Nodes);
        }

        internal void AddNodes(NodeBase[] nodes) {
            this.Items.AddRange(nodes);

            // Recomputed only from the nodes passed in this call, so after a second AddNodes the
            // flag reflects the last batch alone.
            itemsHaveImage = false;
            foreach (NodeBase nb in nodes) {
                if (nb is Node && (nb as Node).Image!=null) {
                    itemsHaveImage = true;
                }
            }

            // Height is one ItemHeight per item, so all rows fit without scrolling; for example, 6
            // items at 15 pixels give a 90-pixel client height.
            this.ClientSize = new Size(GetWidth(), Items.Count * this.ItemHeight);
        }
        internal void RemoveNode(object node) {
            this.Items.Remove(node);
            // Keeps the current width and shrinks the height by one row.
            this.ClientSize = new Size(ClientSize.Width, Items.Count * this.ItemHeight);
        }

        public Node SelectedNode {
            get { return selectedNode; }                
        }

        /// <summary>
        /// Returns the widest non-separator row's text width plus image width plus 5, then adds
        /// Configuration.Margin. For example, texts 40 and 60 wide with 16-pixel images give 61,
        /// then 81, and 84 with the default margin of 3. The comparison leaves out the 5-pixel
        /// padding.
        /// </summary>
        private int GetWidth() {
            int drawNodeWidth = 0;
            using (Graphics g = Graphics.FromHwnd(this.Handle)) {
                foreach (NodeBase node in Items) {
                    // Every item that is not a separator is cast to Node here.
                    if (!(node is NodeSeperator)) {
                        Node tab = node as Node;
                        Size sz = g.MeasureString(tab.DisplayText, this.Font).ToSize();

                        if ((sz.Width + tab.ImageSize.Width) > drawNodeWidth) {
                            drawNodeWidth = sz.Width + tab.ImageSize.Width + 5;
                        }
                    }
                }
            }

            return drawNodeWidth + Configuration.Margin;
        }

        private void DrawSeperator(Rectangle bounds, Graphics g, NodeSeperator seperator) {
            // Inset on each side is (100 - Percent)% of the row width with integer division. A
            // 200-pixel row at Percent 95 gets 200*5/100 = 10, so the line runs from x+10 to
            // Right-10 at mid-height.
            int percentWidth = bounds.Width * (100 - seperator.Percent) / 100;
            Point p1 = bounds.Location;
            p1.Y += bounds.Height / 2;
            p1.X += percentWidth;

            Point p2 = new Point(bounds.Right - percentWidth, p1.Y);
            g.DrawLine(HorizontalTree.LinePen, p1, p2);
        }
        protected override void OnDrawItem(DrawItemEventArgs e) {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Index is -1 when there is no item to draw.
            if (e.Index < 0) {
                return;
            }

            if (Items[e.Index] is NodeSeperator) {
                DrawSeperator(e.Bounds, e.Graphics, (NodeSeperator)Items[e.Index]);
                return;
            }

            Node node = (Node)Items[e.Index];
            Rectangle bounds = e.Bounds;
            // Shrunk by one so the border's right and bottom edges stay inside the row.
            bounds.Width -= 1;
            bounds.Height -= 1;
            // The selected row, which OnMouseMove keeps under the pointer, gets the tree's hot
            // gradient and border. Other rows get the tree's selector background.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                using (LinearGradientBrush lgb = new LinearGradientBrush(e.Bounds, horizontalTree.HotColorMinOpacity, horizontalTree.HotColorMaxOpacity, 90, false)) {
                    e.Graphics.FillRectangle(lgb, e.Bounds);
                }
                e.Graphics.DrawPath(this.HorizontalTree.HotColorPen, General.Drawing.Rectangle.GetBorderPath(bounds));
            }
            else {
                e.Graphics.FillRectangle(this.HorizontalTree.SelectorBackBrush, e.Bounds);                
            }

            if (itemsHaveImage) {
                // The image is a square as tall as the row at x 0. A line sits 2 pixels right of
                // it, and the text starts 3 pixels after the line. With 16-pixel rows, the image
                // spans 0 to 16, the line is at 18 and the text starts at 21.
                Rectangle imgRect = new Rectangle(0, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                Rectangle textRect = e.Bounds;
                Point lineP1 = new Point(imgRect.Right + 2, imgRect.Y);
                Point lineP2 = new Point(lineP1.X, imgRect.Bottom);

                textRect.X = lineP2.X + 3;
                textRect.Width = e.Bounds.Width - textRect.X;

                if (node.Image != null) {
                    e.Graphics.DrawImage(node.Image, imgRect);
                }
                e.Graphics.DrawLine(this.HorizontalTree.LinePen, lineP1, lineP2);                
                e.Graphics.DrawString(node.DisplayText, e.Font, Brushes.Black, textRect);                
            }
            else {
                e.Graphics.DrawString(node.DisplayText, e.Font, Brushes.Black, e.Bounds);
            }            
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            // A press outside the client area counts as dismissal and raises Canceled.
            if (!this.ClientRectangle.Contains(e.Location)) {
                Canceled();
            }
        }
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);

            // Separators cannot be chosen: clicking one leaves SelectedNode unchanged and raises
            // nothing.
            if (this.SelectedIndex != -1) {
                if (this.SelectedItem is NodeSeperator) {
                    return;
                }
                selectedNode = (Node)SelectedItem;
                Selected();
            }
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (this.ClientRectangle.Contains(e.Location)) {
                // Row index comes from the pointer's y position; for example, y 47 with 15-pixel
                // items gives 3. Indexes past the last item are ignored.
                int misIndex = (int)(e.Y / (float)this.ItemHeight);
                if (misIndex < Items.Count) {
                    this.SelectedIndex = misIndex;
                }
            }
            else {
                // Outside the list, the point is converted to tree coordinates and handed to the
                // tree, and the highlight is cleared.
                horizontalTree.MouseMoveFromSelector(General.Drawing.Point.TranslatePoint(this, horizontalTree, e.Location));
                this.SelectedIndex = -1;
            }
        }
        protected override void OnMouseLeave(EventArgs e) {
            // Clears the highlight so no row stays selected after the pointer leaves.
            this.SelectedIndex = -1;
        }

        /// <summary>
        /// Selected fires after SelectedNode has been set, so its handlers can read the chosen
        /// node.
        /// </summary>
        internal event DelegateEnum.DelegateSelectorSelected Selected;
        internal event DelegateEnum.DelegateSelectorCanceled Canceled;
    }
}
