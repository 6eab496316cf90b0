/*
 * Shows a small tool window with a PIN caption, a digit box bound to the descriptor's Pin and an
 * OK button. Initialize must run before GetControl, because the binding reads the descriptor
 * passed to Initialize. OK writes the typed value back into the descriptor and then accepts the
 * form.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.ExternalOrder;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Small tool window where the user corrects the PIN of an external order before it is
    /// assigned to the declaration.
    /// </summary>
    public class ExternalOrderPINfixUiModelForm : UiModelForm
    {
        private ExternalOrderDescriptor descriptor;

        public ExternalOrderPINfixUiModelForm()
        {
            UiFormStyle = UiFormStyle.Tool;
            Text = Klevas.Lang.GetString("PriskirtiPin");
            InitialSize = new Size(250, 120);
            CloseOnEscape = true;
        }

        /// <summary>
        /// The descriptor is stored before the base initialization, so it is already set when the
        /// controls are built.
        /// </summary>
        public void Initialize(Factory factory, ExternalOrderDescriptor source)
        {
            descriptor = source;
            Initialize(factory);
        }

        public override IUiControl GetControl()
        {
            var caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Text = "PIN:";
            caption.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
            caption.Location = new Point(10, 10);
            UiControls.Add(caption);

            // The digit box is used through its bindable interface, so its value can be bound to a
            // property.
            var pin = Factory.UserInterface.TextBoxes.DigitTextBox as IUiBindableControl;
            pin.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Right;
            pin.Location = new Point(100, 10);
            pin.SetBinding(descriptor, nameof(ExternalOrderDescriptor.Pin));
            UiControls.Add(pin);

            var accept = Factory.UserInterface.Buttons.Button;
            accept.Location = new Point(50, 50);
            accept.Text = Klevas.Lang.GetString("OK");
            accept.Click += (sender, e) =>
            {
                // Writing the binding first puts the typed PIN into the descriptor before the
                // accept logic sees it.
                pin.WriteBinding();
                OnAcceptClick(sender, e);
            };
            UiControls.Add(accept);
            AcceptButton = accept;

            return base.GetControl();
        }
    }
}
