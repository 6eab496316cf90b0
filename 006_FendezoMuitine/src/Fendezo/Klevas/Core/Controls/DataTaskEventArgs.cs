using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls.ProgressForm;
using System;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A job to run behind a progress form: its caption, the runner, and how the form behaves.
    /// </summary>
    public class DataTaskEventArgs : EventArgs
    {
        public DataTaskEventArgs(string caption, SimpleDataTaskRunner runner) : this(caption, runner, false)
        {
        }

        public DataTaskEventArgs(string caption, SimpleDataTaskRunner runner, bool showLog)
        {
            Caption = caption;
            Runner = runner;
            ShowLog = showLog;
        }

        public string Caption { get; set; }

        public SimpleDataTaskRunner Runner { get; private set; }

        /// <summary>
        /// The progress form shows the runner's messages as they come.
        /// </summary>
        public bool ShowLog { get; set; }

        public ProgressUiModelFormMode Mode { get; set; } = ProgressUiModelFormMode.SimpleProgress;

        /// <summary>
        /// The form closes by itself once the runner finished (the default); off, it stays until
        /// the user closes it.
        /// </summary>
        public bool CloseAfterRun { get; set; } = true;

        /// <summary>
        /// After a failed run the form stays open with the error, even when CloseAfterRun is set.
        /// </summary>
        public bool LeaveOpenAfterException { get; set; }

        /// <summary>
        /// The user cannot stop the run.
        /// </summary>
        public bool ForbidCancel { get; set; }
    }
}
