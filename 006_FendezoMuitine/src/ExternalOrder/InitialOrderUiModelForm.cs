/*
 * Shows a small fixed-layout tool window with a "PIN:" caption, a digit text box and a login
 * button. Pressing the button runs an IssuePin operation with the typed PIN and then closes the
 * window. GetControl must run first, because it assigns the form and text box fields that the
 * click handler reads.
 */
using System;
using System.Text;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using System.Drawing;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// Pradinio užsakymo forma
    /// </summary>
    public class InitialOrderUiModelForm : UiModelForm
    {
        /// <summary>
        /// Assigned in GetControl and read by JungtisPrieSandel, so they are null until the control
        /// has been built.
        /// </summary>
        IUiControl caption;
        IUiControl control;
        IUiForm form = null;

        public InitialOrderUiModelForm()
        {
            this.UiFormStyle = UiFormStyle.Tool;
            this.Text = Klevas.Lang.GetString("IsorinioUzsakymoPrisijungimas");
            this.InitialSize = new Size(250, 120);
            this.InitialMaximized = false;
            this.CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            form = base.GetControl() as IUiForm;
            // Auto-sizing is off because every control is placed at fixed coordinates: caption at
            // (10,10), text box at (100,10), button at (50,50), in a 250x120 window.
            form.AutoAdjustDimensions = false;

            caption = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Text = "PIN:";
            caption.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
            caption.Location = new Point(10, 10);
            form.UiAcceptButton = this.Factory.UserInterface.Buttons.Button;
            form.UiAcceptButton.Location = new Point(50, 50);
            form.UiAcceptButton.Text = Klevas.Lang.GetString("Prisijungti");
            // Bound to Click, so login starts only when the user presses the button.
            form.UiAcceptButton.Click += (sender, e) => JungtisPrieSandel();
            // Also anchored to the right, so the text box stretches when the window is widened.
            control = this.Factory.UserInterface.TextBoxes.DigitTextBox;
            control.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Right;
            control.Location = new Point(100, 10);
            form.AddControl(caption);
            form.AddControl(control);
            form.AddControl(form.UiAcceptButton);
            form.Size = new Size(250, 120);

            return form;
        }

        void JungtisPrieSandel()
        {
            var er = new ExternalOrderOperationsRunner(Core.Application.MuitineApplication.Environment);
            er.Source = new ExternalOrderDescriptor();
            // The PIN is the raw text of the digit box. Run is synchronous and nothing here
            // catches its exceptions, so a failure leaves the click handler before the window is
            // closed.
            er.Source.Pin = control.Text;
            er.Mode = ExternalOrderOperationMode.IssuePin;
            //paleidžiam
            er.Run();
            form.CancelCloseAction = true;
            form.UiClose();
            var createform = new ExternalOrderUiModelController();
        }
    }
}
