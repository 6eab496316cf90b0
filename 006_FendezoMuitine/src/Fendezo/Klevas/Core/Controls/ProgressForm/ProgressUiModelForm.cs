using Fendezo.Klevas.Core.Application;
using System;
using System.Drawing;
using System.Text;

namespace Fendezo.Klevas.Core.Controls.ProgressForm
{
    /// <summary>
    /// Runs a data task while showing its current step (and, with ShowLog, every line it logs).
    /// The task starts when the window is shown and runs off the UI thread. The button stops the
    /// task while it runs (unless stopping is forbidden) and closes the window once it ended; with
    /// CloseAfterRun the window closes by itself (after a failure only without
    /// LeaveOpenAfterException). A failure is not thrown on: it stays in the runner's IsError and
    /// Exception.
    /// </summary>
    public class ProgressUiModelForm : UiModelForm
    {
        private readonly DataTaskEventArgs args;
        private readonly StringBuilder log = new StringBuilder();
        private IUiBindableTextBox stepLabel;
        private IUiBindableTextBox logBox;
        private IUiButtonControl button;
        private bool isFinished = false;

        public ProgressUiModelForm(DataTaskEventArgs args)
        {
            this.args = args;
            UiFormStyle = UiFormStyle.Dialog;
            Text = args?.Caption ?? "";
            InitialSize = args?.Mode == ProgressUiModelFormMode.Maximized ? new Size(900, 650) : (args?.ShowLog ?? false) ? new Size(550, 350) : new Size(450, 120);
        }

        private bool CanCancel
        {
            get { return !args.ForbidCancel && args.Mode != ProgressUiModelFormMode.NonCancelable; }
        }

        public override IUiControl GetControl()
        {
            IUiForm form = (IUiForm)base.GetControl();

            stepLabel = Factory.UserInterface.TextBoxes.CaptionTextBox;
            stepLabel.Text = args.Caption ?? "";
            stepLabel.UiDockStyle = UiDockStyle.Top;

            if (args.ShowLog || args.Mode == ProgressUiModelFormMode.Maximized)
            {
                logBox = Factory.UserInterface.TextBoxes.EditBox;
                logBox.ReadOnly = true;
                logBox.UiDockStyle = UiDockStyle.Fill;
                form.AddControl(logBox);
            }
            // Docking takes the controls in reverse order: the filling log first, then the step
            // line above it and the button panel below.
            form.AddControl(stepLabel);

            IUiContainer commands = Factory.UserInterface.Containers.CommandsPanel;
            commands.UiDockStyle = UiDockStyle.Bottom;
            button = Factory.UserInterface.Buttons.Button;
            button.Text = LangSys.GetString("Cancel");
            button.Enabled = CanCancel;
            button.Click += OnButtonClick;
            commands.Height = button.Height + 10;
            button.Location = new Point(commands.Width - button.Width - 5, 5);
            button.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Right;
            commands.AddControl(button);
            form.AddControl(commands);

            form.UiClosing += (sender, e) =>
            {
                // The window stays until the task ended; closing it asks the task to stop.
                if (!isFinished)
                {
                    if (CanCancel)
                        args.Runner?.Cancel();
                    e.Cancel = true;
                }
            };
            return form;
        }

        public override async void OnFormShown()
        {
            base.OnFormShown();
            var runner = args.Runner;
            if (runner == null)
            {
                Finish();
                return;
            }

            runner.MessageLogged += OnMessageLogged;
            try
            {
                await runner.RunAsync();
            }
            catch (Exception)
            {
                // The runner keeps the failure in IsError and Exception; it was logged above.
            }
            finally
            {
                runner.MessageLogged -= OnMessageLogged;
            }
            Finish();
        }

        private void OnMessageLogged(object sender, DataTaskMessageEventArgs e)
        {
            UiSystem.Context.Post(state => ShowMessage(e), null);
        }

        private void ShowMessage(DataTaskMessageEventArgs e)
        {
            if (UiForm == null || UiForm.IsDisposed)
                return;

            switch (e.Kind)
            {
                case DataTaskMessageKind.Header:
                case DataTaskMessageKind.Begin:
                    stepLabel.Text = e.Progress.HasValue ? $"{e.Text} ({e.Progress.Value:0}%)" : e.Text;
                    break;
                case DataTaskMessageKind.Exception:
                    stepLabel.Text = e.Text;
                    stepLabel.ForeColor = Color.Red;
                    break;
            }

            if (logBox != null)
            {
                log.AppendLine(e.Kind == DataTaskMessageKind.Exception && e.Exception != null ? e.Exception.ToString() : e.Text);
                logBox.Text = log.ToString();
            }
        }

        private void Finish()
        {
            isFinished = true;
            bool isError = args.Runner?.IsError ?? false;
            button.Text = LangSys.GetString("Close");
            button.Enabled = true;

            if (args.CloseAfterRun && !(isError && args.LeaveOpenAfterException))
                CloseWithResult(isError);
        }

        private void CloseWithResult(bool isError)
        {
            UiForm.UiDialogResult = isError ? UiFormResult.Cancel : UiFormResult.OK;
            Close();
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            if (isFinished)
                CloseWithResult(args.Runner?.IsError ?? false);
            else if (CanCancel)
            {
                args.Runner?.Cancel();
                button.Enabled = false;
            }
        }
    }
}
