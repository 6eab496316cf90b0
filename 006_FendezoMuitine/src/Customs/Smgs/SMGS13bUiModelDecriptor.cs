/*
 * Builds the smgs13b section: fixed pixel positions for the S20M, S23D, S21R, S22P, S24V, S45,
 * S48B and S33 to S44 boxes, plus focus handling for the nine S20M and eight S23D boxes. Each of
 * those seventeen boxes must be bound to a document item that carries focus flags and its own
 * TabStop and IsVisible values. Entering or leaving one box updates its item's flags, then copies
 * TabStop and IsVisible from every item of that group back onto its box. The S20M and S23D groups
 * are wired separately, and neither refreshes the other.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs13bUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public Smgs13bUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
        {
        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.smgs13b;

            // Each S20M box's BindingObject must be an S20DocumentItem, because the handlers use
            // the result of the as-cast without checking it for null.
            AddEnterLeaveEvent(controller.S20M0TextBox);
            AddEnterLeaveEvent(controller.S20M1TextBox);
            AddEnterLeaveEvent(controller.S20M2TextBox);
            AddEnterLeaveEvent(controller.S20M3TextBox);
            AddEnterLeaveEvent(controller.S20M4TextBox);
            AddEnterLeaveEvent(controller.S20M5TextBox);
            AddEnterLeaveEvent(controller.S20M6TextBox);
            AddEnterLeaveEvent(controller.S20M7TextBox);
            AddEnterLeaveEvent(controller.S20M8TextBox);

            // The nine S20M rows (y 17 to 160) and the eight S23D rows (y 161 to 288) form one
            // unbroken column at x 2 with a 16 pixel step.
            Add(controller.S20M0TextBox, new Rectangle(  2,  17, 359, 16));
            Add(controller.S20M1TextBox, new Rectangle(  2,  33, 359, 16));
            Add(controller.S20M2TextBox, new Rectangle(  2,  49, 359, 16));
            Add(controller.S20M3TextBox, new Rectangle(  2,  65, 359, 16));
            Add(controller.S20M4TextBox, new Rectangle(  2,  81, 359, 16));
            Add(controller.S20M5TextBox, new Rectangle(  2,  97, 359, 16));
            Add(controller.S20M6TextBox, new Rectangle(  2, 113, 359, 16));
            Add(controller.S20M7TextBox, new Rectangle(  2, 129, 359, 16));
            Add(controller.S20M8TextBox, new Rectangle(  2, 145, 359, 16));

            // Same focus wiring as above, but for S23DDocumentItem bindings, and it refreshes only
            // the S23D group.
            AddEnterLeaveDEvent(controller.S23D1TextBox);
            AddEnterLeaveDEvent(controller.S23D2TextBox);
            AddEnterLeaveDEvent(controller.S23D3TextBox);
            AddEnterLeaveDEvent(controller.S23D4TextBox);
            AddEnterLeaveDEvent(controller.S23D5TextBox);
            AddEnterLeaveDEvent(controller.S23D6TextBox);
            AddEnterLeaveDEvent(controller.S23D7TextBox);
            AddEnterLeaveDEvent(controller.S23D8TextBox);

            Add(controller.S23D1TextBox, new Rectangle(2, 161, 359, 16));
            Add(controller.S23D2TextBox, new Rectangle(2, 177, 359, 16));
            Add(controller.S23D3TextBox, new Rectangle(2, 193, 359, 16));
            Add(controller.S23D4TextBox, new Rectangle(2, 209, 359, 16));
            Add(controller.S23D5TextBox, new Rectangle(2, 225, 359, 16));
            Add(controller.S23D6TextBox, new Rectangle(2, 241, 359, 16));
            Add(controller.S23D7TextBox, new Rectangle(2, 257, 359, 16));
            Add(controller.S23D8TextBox, new Rectangle(2, 273, 359, 16));

            // S21R2 is placed leftmost at x 364, before S21R1 at x 418 and S21R3 at x 472. These
            // three, S22P1, S22P2 and S24V are not in the tab list below.
            Add(controller.S21R2TextBox,     new Rectangle(364, 43, 49, 16));
            Add(controller.S21R1TextBox, new Rectangle(418, 43, 49, 16));
            Add(controller.S21R3TextBox,     new Rectangle(472, 43, 49, 16));
            Add(controller.S22P1TextBox,     new Rectangle(528, 43, 73, 16));
            Add(controller.S22P2TextBox,     new Rectangle(607, 43, 73, 16));
            Add(controller.S24VTextBox,      new Rectangle(369, 101, 305, 16));

            // Four S45 pairs, each a narrow S45S box at x 362 and a wide S45Z box at x 426, step
            // down 26 pixels per pair from y 159. The three S48B boxes below step down by 20
            // pixels.
            Add(controller.S45S1TextBox,  new Rectangle(362, 159, 63, 16));
            Add(controller.S45Z1TextBox,     new Rectangle(426, 159, 256, 16));
            Add(controller.S45S2TextBox,      new Rectangle(362, 185, 63, 16));
            Add(controller.S45Z2TextBox,     new Rectangle(426, 185, 256, 16));
            Add(controller.S45S3TextBox,      new Rectangle(362, 211, 63, 16));
            Add(controller.S45Z3TextBox,     new Rectangle(426, 211, 256, 16));
            Add(controller.S45S4TextBox,      new Rectangle(362, 237, 63, 16));
            Add(controller.S45Z4TextBox,     new Rectangle(426, 237, 256, 16));
            Add(controller.S48B1TextBox,         new Rectangle(388, 290, 107, 20));
            Add(controller.S48B2TextBox,         new Rectangle(388, 310, 107, 20));
            Add(controller.S48B3TextBox,         new Rectangle(388, 330, 107, 20));

            // The right-hand S33 to S44 column steps 29 pixels for the first nine boxes (y 6 to
            // 238), then 28 pixels (266, 294, 322).
            Add(controller.S33TextBox, new Rectangle(700, 6, 65, 20));
            Add(controller.S34TextBox, new Rectangle(700, 35, 65, 20));
            Add(controller.S35TextBox, new Rectangle(700, 64, 65, 20));
            Add(controller.S36TextBox, new Rectangle(700, 93, 65, 20));
            Add(controller.S37TextBox, new Rectangle(700, 122, 65, 20));
            Add(controller.S38TextBox, new Rectangle(700, 151, 65, 20));
            Add(controller.S39TextBox, new Rectangle(700, 180, 65, 20));
            Add(controller.S40TextBox, new Rectangle(700, 209, 65, 20));
            Add(controller.S41TextBox, new Rectangle(700, 238, 65, 20));
            Add(controller.S42TextBox, new Rectangle(700, 266, 65, 20));
            Add(controller.S43TextBox, new Rectangle(700, 294, 65, 20));
            Add(controller.S44TextBox, new Rectangle(700, 322, 65, 20));

            // The list follows the S20M and S23D column top to bottom, then the S45 boxes pair by
            // pair, the S48B boxes and finally the S33 to S44 column. SetVisibility also
            // overwrites the TabStop of each S20M and S23D box from its bound item whenever focus
            // moves within that box's group.
            controller.SetTabStops(new System.Collections.Generic.List<IUiControl>() {
                controller.S20M0TextBox,
                controller.S20M1TextBox,
                controller.S20M2TextBox,
                controller.S20M3TextBox,
                controller.S20M4TextBox,
                controller.S20M5TextBox,
                controller.S20M6TextBox,
                controller.S20M7TextBox,
                controller.S20M8TextBox,

                controller.S23D1TextBox,
                controller.S23D2TextBox,
                controller.S23D3TextBox,
                controller.S23D4TextBox,
                controller.S23D5TextBox,
                controller.S23D6TextBox,
                controller.S23D7TextBox,
                controller.S23D8TextBox,

                controller.S45S1TextBox,
                controller.S45Z1TextBox,
                controller.S45S2TextBox,
                controller.S45Z2TextBox,
                controller.S45S3TextBox,
                controller.S45Z3TextBox,
                controller.S45S4TextBox,
                controller.S45Z4TextBox,
                controller.S48B1TextBox,
                controller.S48B2TextBox,
                controller.S48B3TextBox,

                controller.S33TextBox,
                controller.S34TextBox,
                controller.S35TextBox,
                controller.S36TextBox,
                controller.S37TextBox,
                controller.S38TextBox,
                controller.S39TextBox,
                controller.S40TextBox,
                controller.S41TextBox,
                controller.S42TextBox,
                controller.S43TextBox,
                controller.S44TextBox
            });
        }

        /// <summary>
        /// Subscribes Enter and Leave on one S20M box. Enter marks its item as focused and last
        /// focused, then refreshes the whole S20M group. Leave clears IsLastFocus directly but
        /// passes the IsFocus reset and the group refresh to UiSystem.StartNew. That call, not this
        /// code, sets their timing relative to the Enter handler of the next box.
        /// </summary>
        private void AddEnterLeaveEvent(IUiBindableControl control)
        {
            // The item is looked up once, when the handlers are attached, so a later change of
            // BindingObject is not seen by them. A binding of another type leaves document null,
            // and both handlers then throw NullReferenceException when fired.
            var document = control.BindingObject as S20DocumentItem;
            control.Enter += (s, e) =>
            {
                document.IsFocus = true;
                document.IsLastFocus = true;
                SetVisible();
            };
            control.Leave += (s, e) =>
            {
                UiSystem.StartNew(() =>
                {
                    document.IsFocus = false;
                    SetVisible();
                });
                // If StartNew runs the delegate inline, the refresh above still sees IsLastFocus
                // as true. Otherwise this line has already cleared it by the time the refresh
                // runs.
                document.IsLastFocus = false;
            };
        }
        /// <summary>
        /// Mirror of AddEnterLeaveEvent for the S23D boxes: the binding must be an
        /// S23DDocumentItem, and only the S23D group is refreshed.
        /// </summary>
        private void AddEnterLeaveDEvent(IUiBindableControl control)
        {
            var document = control.BindingObject as S23DDocumentItem;
            control.Enter += (s, e) =>
            {
                document.IsFocus = true;
                document.IsLastFocus = true;
                SetVisibleD();
            };
            control.Leave += (s, e) =>
            {
                UiSystem.StartNew(() =>
                {
                    document.IsFocus = false;
                    SetVisibleD();
                });
                document.IsLastFocus = false;
            };
        }
        /// <summary>
        /// Re-applies TabStop and IsVisible to all nine S20M boxes, not just the one whose focus
        /// changed, so any item whose values moved along with the focus flags is picked up too.
        /// </summary>
        private void SetVisible()
        {
            SetVisibility(controller.S20M0TextBox);
            SetVisibility(controller.S20M1TextBox);
            SetVisibility(controller.S20M2TextBox);
            SetVisibility(controller.S20M3TextBox);
            SetVisibility(controller.S20M4TextBox);
            SetVisibility(controller.S20M5TextBox);
            SetVisibility(controller.S20M6TextBox);
            SetVisibility(controller.S20M7TextBox);
            SetVisibility(controller.S20M8TextBox);
        }

        /// <summary>
        /// Same whole-group refresh for the eight S23D boxes.
        /// </summary>
        private void SetVisibleD()
        {
            SetVisibilityD(controller.S23D1TextBox);
            SetVisibilityD(controller.S23D2TextBox);
            SetVisibilityD(controller.S23D3TextBox);
            SetVisibilityD(controller.S23D4TextBox);
            SetVisibilityD(controller.S23D5TextBox);
            SetVisibilityD(controller.S23D6TextBox);
            SetVisibilityD(controller.S23D7TextBox);
            SetVisibilityD(controller.S23D8TextBox);
        }

        /// <summary>
        /// Copies the bound S20DocumentItem's TabStop and IsVisible onto the box. The item decides
        /// both values, and this method only transfers them. A binding of another type makes this
        /// throw NullReferenceException.
        /// </summary>
        private void SetVisibility(IUiBindableControl control)
        {
            var document = control.BindingObject as S20DocumentItem;
            control.TabStop = document.TabStop;
            control.Visible = document.IsVisible;
        }
        /// <summary>
        /// S23D counterpart of SetVisibility, reading both values from an S23DDocumentItem binding.
        /// </summary>
        private void SetVisibilityD(IUiBindableControl control)
        {
            var document = control.BindingObject as S23DDocumentItem;
            control.TabStop = document.TabStop;
            control.Visible = document.IsVisible;
        }
    }
}
