/*
 * Small sizable modal tool window showing a caption, a given control and an optional extra control
 * side by side. Initialize stores the controls and the event arguments before base initialization,
 * because GetControl and SetStyle read them. GetControl builds the controls, and SetStyle lays
 * them out and sizes the window from the area in the event arguments. The window is then placed
 * over that area, or centered when the area is missing or empty.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Core.Controls
{
    public class SkipValidationUiModelForm : UiModelForm
    {
        IUiBindableControl control;
        IUiBindableControl additionalControl;
        private DataSourceEventArgs eventArgs;
        public SkipValidationUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.ModalSizableToolWindow;
            SetFormCaption();
            CloseOnEscape = true;
        }

        private void SetFormCaption()
        {
        }

        public void Initialize(Factory factory, DataSourceEventArgs eventArgs, IUiBindableControl control, IUiBindableControl additionalControl)
        {
            this.eventArgs = eventArgs;
            this.control = control;
            this.additionalControl = additionalControl;
            Initialize(factory);
        }
        IUiControl caption;
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.AutoAdjustDimensions = false;
            // The accept button is created here so it can be added to the form and can close it.
            form.UiAcceptButton = Factory.UserInterface.Buttons.Button;
            caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Text = Lang.GetString("IvedimasBeKontroles") + ":";
            control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
            caption.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
            if (additionalControl != null)
                additionalControl.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
            // The button is moved to 1000,1000, away from the row at the top left, and the form
            // closes as soon as focus enters the button.
            form.UiAcceptButton.Location = new Point(1000, 1000);
            form.UiAcceptButton.Enter += delegate (object sender, EventArgs e)
            {
                form.UiClose();
            };

            form.AddControl(control);
            form.AddControl(caption);
            if (additionalControl != null)
                form.AddControl(additionalControl);
            form.AddControl(form.UiAcceptButton);
            
            return form;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            caption.Location = new Point(5, 5);
            // The controls sit in one row starting at 5,5: the given control follows the caption's
            // right edge and the extra control follows it.
            control.Location = new Point(caption.Right, caption.Location.Y);
            if(additionalControl != null)
                additionalControl.Location = new Point(control.Right, control.Location.Y);
            // Width is the sum of the control widths plus 10, and height is the area height plus
            // 10. For example, a 120-wide control, an 80-wide caption and no extra control over a
            // 20-high area give 210 by 30.
            form.ClientSize = new Size(control.Width + caption.Width + (additionalControl?.Width ?? 0) + 10, (eventArgs?.Area.Height ?? 0) + 10);
            form.MinimumSize = new Size(200, 30);
            if(eventArgs != null && !eventArgs.Area.IsEmpty)
            {
                // Only the area's position and width are used for placement; the height is set to
                // 0.
                var adjustRect = new Rectangle(eventArgs.Area.Location, new Size(eventArgs.Area.Width, 0));
                form.AdjustLocationByControlRectangle(adjustRect);
            }
            else
                AutoCenter = true;
        }
    }
}
