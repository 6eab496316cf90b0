/*
 * Lays out the three pages of the TIR form: each part sets a background image and places controls
 * taken from the shared controller at fixed pixel rectangles over it. The first part places header
 * and party fields and hands a filtered control list to the controller's SetTabStops. The second
 * part adds a caption and a sum box, then one four-control row per goods item. The third part
 * places its fields without any SetTabStops call.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Tir
{
    public class Tir01PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<TirDocumentUiModelController>
    {
        public Tir01PartUiModelDecriptor(TirDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.TirPart1;

            this.Add(controller.TirNrTextBox, new Rectangle(590, 4, 174, 21));

            this.Add(controller.T02M1TextBox, new Rectangle(27, 50, 163, 21));
            this.Add(controller.T02M2TextBox, new Rectangle(216, 50, 163, 21));
            this.Add(controller.T02M3TextBox, new Rectangle(27, 74, 163, 21));
            this.Add(controller.T02M4TextBox, new Rectangle(216, 74, 163, 21));

            this.Add(controller.T00F1TextBox, new Rectangle(15, 118, 355, 21));
            this.Add(controller.T00F2TextBox, new Rectangle(15, 139, 355, 21));
            this.Add(controller.T00F3TextBox, new Rectangle(15, 160, 355, 21));
            this.Add(controller.T00F4TextBox, new Rectangle(15, 181, 355, 21));
            this.Add(controller.T00F5TextBox, new Rectangle(15, 202, 355, 21));
            this.Add(controller.T00F6TextBox, new Rectangle(15, 223, 355, 21));

            this.Add(controller.T04Controls.Title1TextBox, new Rectangle(415, 114, 349, 21));
            this.Add(controller.T04Controls.Title2TextBox, new Rectangle(415, 135, 349, 21));
            this.Add(controller.T04Controls.Address1PlainTextBox, new Rectangle(415, 156, 349, 21));
            this.Add(controller.T04Controls.Address2PlainTextBox, new Rectangle(415, 177, 349, 21));
            this.Add(controller.T04STextBox, new Rectangle(415, 198, 349, 21));

            this.Add(controller.T05STextBox, new Rectangle(390, 233, 190, 17));
            this.Add(controller.T06STextBox, new Rectangle(586, 233, 185, 17));

            this.Add(controller.T07T1TextBox, new Rectangle(15, 268, 355, 21));
            this.Add(controller.T07T2TextBox, new Rectangle(15, 289, 355, 21));
            this.Add(controller.T07T3TextBox, new Rectangle(15, 310, 355, 21));

            this.Add(controller.T08D1TextBox, new Rectangle(398, 268, 367, 21));
            this.Add(controller.T08D2TextBox, new Rectangle(398, 289, 367, 21));
            this.Add(controller.T08D3TextBox, new Rectangle(398, 310, 367, 21));
            this.Add(controller.T08D4TextBox, new Rectangle(398, 331, 367, 21));
            this.Add(controller.T08D5TextBox, new Rectangle(398, 352, 367, 21));

            // Copies the controls added so far in their adding order, so the order of the Add
            // calls above is the order that reaches SetTabStops.
            var isEditModeControls = this.ControlsList.Cast<IUiControl>().ToList();

            // Removes the number box, the T04 title and address boxes and the T04S, T05S and T06S
            // boxes, leaving only the T02, T00, T07 and T08 boxes in the list.
            isEditModeControls.RemoveAll(item =>
             new IUiControl[]
                {
                    controller.TirNrTextBox,
                    controller.T04Controls.Title1TextBox, controller.T04Controls.Title2TextBox,
                    controller.T04Controls.Address1PlainTextBox,
                    controller.T04STextBox, controller.T05STextBox, controller.T04Controls.Address2PlainTextBox, controller.T06STextBox
                }.Contains(item));

            controller.SetTabStops(isEditModeControls);
        }
    }

    public class Tir02PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<TirDocumentUiModelController>
    {
        public Tir02PartUiModelDecriptor(TirDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.tirdoc2;

            // The caption and the sum box are added first, at list positions 0 and 1, which the
            // GetRange call at the end relies on.
            this.Add(GetCaptionLabel(), new Rectangle(580, 15, 27, 10));
            this.Add(GetSumLabel(), new Rectangle(560, 35, 95, 17));
            // Vertical offset of the current goods row; it grows by the row height of 21 after
            // each item.
            var moveY = 0;

            // One row per goods item; for example, the third item's row sits at y = 53 + 42 = 95.
            // With no goods, only the caption and sum box are added.
            foreach (var good in controller.DataSource.Goods)
            {
                Add(controller.GetGoodsTextBox(good.T09.T09, 174), new Rectangle(1, 53 + moveY, 185, 21));
                Add(controller.GetGoods10TextBox(good.T10.T10, good.T10.T10, 372), new Rectangle(187, 53 + moveY, 372, 21));
                Add(controller.GetGoodsIntegerBox(good.T11.T11, 98), new Rectangle(560, 53 + moveY, 98, 21));
                // The control is created 105 wide but placed in a 113-pixel-wide rectangle.
                Add(controller.GetGoodsTextBox(good.T16.T16, 105), new Rectangle(660, 53 + moveY, 113, 21));
                moveY += 21;
            }
            // Skips the caption and sum box at positions 0 and 1. With three goods, Count is 2 +
            // 12 = 14, so GetRange(2, 12) passes just the twelve row controls; Count is never
            // below 2 here because both are always added first.
            this.controller.SetTabStops(this.ControlsList.Cast<IUiControl>().ToList().GetRange(2, this.ControlsList.Count - 2));
        }

        private IUiControl GetCaptionLabel()
        {
            // The caption text is looked up through Klevas.Lang by the key "Viso" and drawn in
            // blue.
            var caption = this.controller.GetDocumentCaption(Klevas.Lang.GetString("Viso"));
            caption.ForeColor = Color.Blue;
            return caption;
        }

        /// <summary>
        /// Turns off edit mode on the box returned by T11SumTextBox and colours it blue to match
        /// the caption.
        /// </summary>
        private IUiControl GetSumLabel()
        {
            var sumTextBox = controller.T11SumTextBox;
            sumTextBox.IsEditMode = false;
            sumTextBox.ForeColor = Color.Blue;
            return sumTextBox;
        }
    }

    public class Tir03PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<TirDocumentUiModelController>
    {
        public Tir03PartUiModelDecriptor(TirDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.tirdoc3;

            // The fields sit in three blocks starting at y 51, 106 and 161, spaced 55 pixels
            // apart. Each block has two stacked 215-wide boxes on the left and one 61-wide box
            // beside the first. The T14 and T15 boxes go in a column at x 302.
            this.Add(controller.T12PSTextBox, new Rectangle(89, 17, 143, 21));
            this.Add(controller.T12VBTextBox, new Rectangle(233, 17, 61, 21));

            this.Add(controller.T12M1TextBox, new Rectangle(12, 51, 215, 21));
            this.Add(controller.T12M12TextBox, new Rectangle(12, 72, 215, 21));
            this.Add(controller.T12V1TextBox, new Rectangle(233, 51, 61, 21));

            this.Add(controller.T12M2TextBox, new Rectangle(12, 106, 215, 21));
            this.Add(controller.T12M22TextBox, new Rectangle(12, 127, 215, 21));
            this.Add(controller.T12V2TextBox, new Rectangle(233, 106, 61, 21));

            this.Add(controller.T12M3TextBox, new Rectangle(12, 161, 215, 21));
            this.Add(controller.T12M32TextBox, new Rectangle(12, 182, 215, 21));
            this.Add(controller.T12V3TextBox, new Rectangle(233, 161, 61, 21));

            this.Add(controller.T14VTextBox, new Rectangle(302, 70, 170, 21));
            this.Add(controller.T14DTextBox, new Rectangle(302, 91, 80, 21));
            this.Add(controller.T15PTextBox, new Rectangle(302, 151, 170, 21));
        }


    }
}
