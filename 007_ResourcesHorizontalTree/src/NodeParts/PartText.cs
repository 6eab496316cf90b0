/*
 * Text part of a node control. It draws its text centred and shifts it by one pixel while pressed.
 * It sizes itself to the measured text plus Configuration.Margin, with its height taken from
 * AddressBar.MinimumSize.Height. Pressing sets Pressed, and releasing sets Hot and raises the
 * click. It also mirrors the state of its paired part.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resources.HorizontalTree.NodeParts {
    public class PartText : PartBase {

        protected override void OnPaint(PaintEventArgs pevent) {
            base.OnPaint(pevent);
            RenderText(pevent.Graphics);
        }

        private void RenderText(Graphics g) {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            Rectangle rect = this.ClientRectangle;
            // While pressed, the text box shrinks by 1 on each side and moves by (1, 1), giving a
            // pushed-in look.
            if(State == DelegateEnum.ControlPartStates.Pressed) {
                rect.Inflate(-1, -1);
                rect.X += 1;
                rect.Y += 1;
            }
            g.DrawString(Text, Font, new System.Drawing.SolidBrush(Color.Black), rect, sf);
        }

        protected override void OnTextChanged(EventArgs e) {
            // The Size is assigned between SetFixedSize(false) and SetFixedSize(true) calls, and
            // the width is the measured text width plus the margin.
            using(Graphics g = Graphics.FromHwnd(Handle)) {
                Size size = g.MeasureString(Text, Font).ToSize();
                size += new Size(Configuration.Margin, 0);
                size.Height = AddressBar.MinimumSize.Height;
                SetFixedSize(false);
                Size = size;
                SetFixedSize(true);
            }
            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            State = DelegateEnum.ControlPartStates.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            State = DelegateEnum.ControlPartStates.Hot;
            CallPartClicked();
        }

        /// <summary>
        /// When the paired part is Hot, this part shows HotSelect rather than Hot. HotSelect and
        /// any other state of the paired part are ignored.
        /// </summary>
        protected override void otherPart_StateChanged() {
            switch(OtherPart.State) {
                case DelegateEnum.ControlPartStates.Normal:
                    SetState(DelegateEnum.ControlPartStates.Normal);
                    break;
                case DelegateEnum.ControlPartStates.Hot:
                    SetState(DelegateEnum.ControlPartStates.HotSelect);
                    break;
                case DelegateEnum.ControlPartStates.Pressed:
                    SetState(DelegateEnum.ControlPartStates.Pressed);
                    break;
                default:
                    break;
            }
        }
    }
}
