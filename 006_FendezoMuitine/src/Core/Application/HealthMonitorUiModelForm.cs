/*
 * Opens a window that runs a health-monitor runner and shows the runner's HTML results in an
 * embedded web browser. GetControl builds the layout, which sets previewControl. OnAfterFormLoad
 * then creates the runner, wires its send-mail callback to a dialog and runs a first refresh. Both
 * toolbar buttons go through RunHealthMonitor, which sets the runner's action and hands the runner
 * to the data task form. Refresh also needs previewControl, so the layout must exist and the form
 * must have loaded before either button can work.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Runners;
using Fendezo.Muitine.Core.Support;
using Fendezo.Framework.Resources;

namespace Fendezo.Muitine.Core.Application
{
    public class HealthMonitorUiModelForm
        : UiModelForm
    {
        /// <summary>
        /// Set when GetFormContainer builds the layout; SendPings writes the runner's HTML into it,
        /// so GetControl must run before any refresh.
        /// </summary>
        private IUiWebBrowser previewControl;
        /// <summary>
        /// Created once in OnAfterFormLoad and reused by every button click; its HealthAction is
        /// overwritten before each run.
        /// </summary>
        private HealthMonitorRunner healthMonitor;

        public HealthMonitorUiModelForm()
        {
            Text = Lang.GetString("CheckOfProgramsHealth");
            UiFormStyle = UiFormStyle.Window;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            // Relies on the base control being an IUiForm, to which the panel from
            // GetFormContainer is added.
            var control = base.GetControl() as IUiForm;

            control.AddControl(GetFormContainer());

            return control;
        }

        protected IUiContainer GetFormContainer()
        {
            var control = Factory.UserInterface.Containers.Panel;

            control.UiDockStyle = UiDockStyle.Fill;
            control.AutoSize = false;
            control.MustCreateDockedControls = false;

            previewControl = GetPreviewControl();

            control.AddControl(previewControl);
            control.AddControl(this.GetToolbarControl());

            return control;
        }

        protected virtual IUiControl GetToolbarControl()
        {
            IUiControl control = this.Factory.UserInterface.Toolbars.Ribbon;

            // If building the ribbon header throws, the error is shown and the bare Ribbon from
            // above is returned, so the form still opens but without the two buttons.
            try
            {
                var formHeader = new FormHeaderUserControl();
                formHeader.Initialize(this.Factory);
                formHeader.Ribbon.CaptionBarVisible = false;

                IUiRibbonButton sendButton = formHeader.GetEditButton(
                    BitmapResources.ExportButton,
                    SendMail,
                    Lang.GetString("SendToFendezo"),
                    Lang.GetString("SendToFendezo"));

                IUiRibbonButton refreshButton = formHeader.GetEditButton(
                    BitmapResources.RefreshData,
                    SendPings,
                    Lang.GetString("Atnaujinti"),
                    Lang.GetString("Atnaujinti"));

                IUiRibbonPanel panel = this.Factory.UserInterface.Toolbars.RibbonPanel;

                panel.UiItems.Add(sendButton);
                panel.UiItems.Add(refreshButton);

                formHeader.MainTab.UiPanels.Add(panel);

                control = formHeader.GetControl();
                control.UiDockStyle = UiDockStyle.Top;
            }
            catch (Exception e)
            {
                UiExceptionBox.Show(e);
            }

            return control;
        }

        private IUiWebBrowser GetPreviewControl()
        {
            var control = Factory.UserInterface.WebBrowsers.WebBrowser;

            control.UiDockStyle = UiDockStyle.Fill;

            return control;
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();

            healthMonitor = new HealthMonitorRunner(MuitineApplication.Environment);
            // The runner raises this when it needs a mail composed, and the handler opens the
            // support mail dialog.
            healthMonitor.SendMailFormCaller += (message, e) => this.ShowSendMailForm(message, e);
            healthMonitor.LogWidth = 80;
            healthMonitor.LogLevel = 0;

            // Runs a first ShowResults pass so the browser has content as soon as the form loads;
            // SendPings does not read the null sender and args.
            SendPings(null, null);
        }

        private void SendMail(object sender, EventArgs e)
        {
            RunHealthMonitor(HealthAction.SendMail);
        }

        private void SendPings(object sender, EventArgs e)
        {
            RunHealthMonitor(HealthAction.ShowResults);

            // The HTML is read only after RunHealthMonitor returns, and it replaces whatever the
            // browser showed before.
            previewControl.DocumentText = healthMonitor.GetResultHTML();
        }

        private void RunHealthMonitor(HealthAction action)
        {
            healthMonitor.HealthAction = action;

            // The background task only builds the data-task arguments around the runner. Wait
            // blocks the calling thread until that is done, and an exception from that constructor
            // is rethrown here wrapped in an AggregateException.
            var dataTask = Task.Factory.StartNew<DataTaskEventArgs>(() => 
                new DataTaskEventArgs(Lang.GetString("CheckOfProgramsHealth"), this.healthMonitor, true)
                { LeaveOpenAfterException = true });

            dataTask.Wait();

            // Hands the arguments, and with them the runner and the action set above, to the data
            // task form.
            UiSystem.RunDataTaskForm(dataTask.Result, false);
        }

        private void ShowSendMailForm(SupportMailMessage message, CancelEventArgs e)
        {
            // The dialog content is built inside the factory delegate: a new mail form initialised
            // with the application factory and the runner's message.
            UiSystem.ShowDialog(() =>
            {
                var mailForm = new SupportMailMessageUiModelForm(null);
                mailForm.Initialize(UiSystem.Instance.Factory, message);
                var mailControl = mailForm.GetControl() as IUiForm;
                return mailControl;
            });
        }
    }
}
