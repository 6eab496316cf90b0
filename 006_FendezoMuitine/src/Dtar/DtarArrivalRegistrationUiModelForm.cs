/*
 * A small tool window with one text box bound to the shipment's ReferenceUCR and an OK button;
 * Escape closes it. Initialize must hand over the shipment data before GetControl builds the
 * controls, because the binding is made against that data.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using System.Drawing;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Small tool window where the user confirms the shipment (its reference) whose arrival is
    /// registered.
    /// </summary>
    public class DtarArrivalRegistrationUiModelForm : UiModelForm
    {
        private DtarArrivalShipmentData shipmentData;

        public DtarArrivalRegistrationUiModelForm()
        {
            UiFormStyle = UiFormStyle.Tool;
            Text = Lang.GetString("AtvykimoRegistravimas");
            InitialSize = new Size(400, 120);
            CloseOnEscape = true;
        }

        /// <summary>
        /// The data is stored before the base Initialize runs, so it is already there whenever the
        /// controls are built.
        /// </summary>
        public void Initialize(Factory factory, DtarArrivalShipmentData shipmentData)
        {
            this.shipmentData = shipmentData;
            Initialize(factory);
        }

        /// <summary>
        /// Builds the caption, the bound text box and the button, then returns the base control
        /// that holds them.
        /// </summary>
        public override IUiControl GetControl()
        {
            var caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Text = Lang.GetString("Siunta") + ":";
            caption.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
            caption.Location = new Point(10, 10);
            UiControls.Add(caption);

            var reference = Factory.UserInterface.TextBoxes.TextBox as IUiBindableControl;
            reference.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Right;
            reference.Location = new Point(100, 10);
            reference.Width = 280;
            reference.SetBinding(shipmentData, nameof(DtarArrivalShipmentData.ReferenceUCR));
            UiControls.Add(reference);

            var accept = Factory.UserInterface.Buttons.Button;
            accept.Location = new Point(150, 50);
            accept.Text = Lang.GetString("OK");
            accept.Click += (sender, e) =>
            {
                // The text box's value is written into shipmentData.ReferenceUCR before the accept
                // runs, so the caller reads the typed reference and not the old one.
                reference.WriteBinding();
                OnAcceptClick(sender, e);
            };
            UiControls.Add(accept);
            AcceptButton = accept;

            return base.GetControl();
        }
    }
}
