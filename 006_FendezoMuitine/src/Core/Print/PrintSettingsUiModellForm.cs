/*
 * Builds a fixed-size dialog for print settings. GetControl loads print data from XML, wraps it in
 * a PrintDocumentGroupsList and the list descriptor, then fills the form with that grid and a
 * bottom panel holding a Close link. After each finished edit, the grid data is refreshed. Refresh
 * walks the form's controls and asks each model descriptor that has a controller to update its
 * screen elements.
 */
namespace Fendezo.Muitine.Core.Print
{
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Core.Print.Settings;
    using System.Drawing;
    using System.Linq;

    public class PrintSettingsUiModellForm : UiModelForm
    {
        public PrintSettingsUiModellForm() : base()
        {
            UiFormStyle = UiFormStyle.Dialog;

            Text = Lang.GetString("SpausdinimoParametrai2");
        }
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        public override IUiControl GetControl()
        {
            // The as cast is used without a null check, so base.GetControl must return an IUiForm
            // here.
            var form = base.GetControl() as IUiForm;
            form.IsSaveLocationMode = false;
            form.AutoAdjustDimensions = false;
            form.Size = new Size(770, 580);
            CloseOnEscape = true;

            // Print data is reloaded from XML on every GetControl call, and the descriptor
            // receives the factory through Initialize before its control is requested.
            var printDataSource = PrintData.LoadXml();
            var descriptor = new PrintParametersUiModelListDescriptor(new PrintDocumentGroupsList(printDataSource));
            descriptor.Initialize(Factory);
            var control = descriptor.GetControl();
            descriptor.EditModeFinished += (sender) =>
            {
                descriptor.PerformRefreshData();
            };

            control.UiPadding = new UiPadding(11);
            control.UiDockStyle = UiDockStyle.Fill;

            var panel = Factory.UserInterface.Containers.Panel;
            panel.AutoSize = false;
            var closeButton = Factory.UserInterface.Buttons.Link;
            closeButton.Text = Lang.GetString("Close");
            closeButton.Click += (sender, e) => this.Close();
            closeButton.UiDockStyle = UiDockStyle.Right;
            // The panel is sized to the link button's height, so the bottom strip is exactly one
            // button tall.
            panel.Height = closeButton.Height;
            panel.AddControl(closeButton);
            panel.UiDockStyle = UiDockStyle.Bottom;
            panel.UiPadding = new UiPadding(0, 0, 11, 0);
            control.UiPadding = new UiPadding(11);

            form.AddControl(control);
            form.AddControl(panel);

            return form;
        }

        public override void Refresh()
        {
            base.Refresh();

            var allControls = UiForm.GetIUiControls(true);

            // Only controls whose Model is a descriptor pass the filter, and the Controller null
            // check then skips descriptors that have no controller.
            foreach (var item in allControls.Where(item => item.Model != null && item.Model is IUiModelDescriptor))
            {
                var descriptor = item.Model as IUiModelDescriptor;

                if (descriptor != null && descriptor.Controller != null)
                    descriptor.Controller.UpdateScreenElements();
            }
        }
    }
}
