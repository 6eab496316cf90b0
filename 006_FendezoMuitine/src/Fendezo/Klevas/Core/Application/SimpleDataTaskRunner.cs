using System;
using System.Threading;
using System.Threading.Tasks;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Microsoft.Extensions.Logging;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// A job on the environment that reports its steps as it goes (a progress form shows them).
    /// A subclass does its work in RunAction.
    /// </summary>
    public abstract class SimpleDataTaskRunner
    {
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        protected SimpleDataTaskRunner(ApplicationEnvironmentCore environment) : this(environment, true)
        {
        }

        protected SimpleDataTaskRunner(ApplicationEnvironmentCore environment, bool throwsException)
        {
            Environment = environment;
            ThrowsException = throwsException;
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public ILogger Logger { get; set; }

        /// <summary>
        /// Run rethrows the job's exception. Off, the failure is only kept in IsError and Exception.
        /// </summary>
        public bool ThrowsException { get; set; }

        public bool IsError { get; private set; }

        public Exception Exception { get; private set; }

        public CancellationToken CancellationToken => cancellationTokenSource.Token;

        public bool IsCancellationRequested => cancellationTokenSource.IsCancellationRequested;

        public event EventHandler<DataTaskMessageEventArgs> MessageLogged;

        public event EventHandler Started;

        public event EventHandler Finished;

        /// <summary>
        /// Asks the user interface to show a question or warning (text, caption, icon); the handler
        /// sets Cancel of the arguments from the answer.
        /// </summary>
        public event Action<string, string, UiMessageBoxIcon, DataSourceEventArgs> ShowWarningRequest;

        protected abstract void RunAction();

        public void Run()
        {
            IsError = false;
            Exception = null;
            Started?.Invoke(this, EventArgs.Empty);
            try
            {
                RunAction();
            }
            catch (Exception ex)
            {
                IsError = true;
                Exception = ex;
                LogException(ex);
                if (ThrowsException) throw;
            }
            finally
            {
                Finished?.Invoke(this, EventArgs.Empty);
            }
        }

        public Task RunAsync()
        {
            return Task.Run(() => Run());
        }

        /// <summary>
        /// Asks the job to stop; the job reads IsCancellationRequested between its steps.
        /// </summary>
        public void Cancel()
        {
            cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Passes the lines another job logs on to this job's log, as the steps of this one.
        /// withProgress false leaves out the other job's progress figures.
        /// </summary>
        public void AttachProgressEvents(SimpleDataTaskRunner runner, bool withProgress = true)
        {
            runner.Logger = runner.Logger ?? Logger;
            runner.MessageLogged += (sender, e) =>
            {
                if (withProgress || e.Progress == null) OnMessageLogged(e);
                else OnMessageLogged(new DataTaskMessageEventArgs(e.Kind, e.Text, e.IsError, null, e.Exception));
            };
        }

        public void LogHeader(string text, bool isError = false)
        {
            Logger?.LogInformation(text);
            OnMessageLogged(new DataTaskMessageEventArgs(DataTaskMessageKind.Header, text, isError));
        }

        public void LogBegin(string text, decimal progress)
        {
            Logger?.LogInformation(text);
            OnMessageLogged(new DataTaskMessageEventArgs(DataTaskMessageKind.Begin, text, false, progress));
        }

        public void LogMessage(string text, bool isError = false)
        {
            if (isError) Logger?.LogError(text);
            else Logger?.LogInformation(text);
            OnMessageLogged(new DataTaskMessageEventArgs(DataTaskMessageKind.Message, text, isError));
        }

        public void LogEnd(string text)
        {
            Logger?.LogInformation(text);
            OnMessageLogged(new DataTaskMessageEventArgs(DataTaskMessageKind.End, text, false));
        }

        public void LogException(Exception exception)
        {
            if (Logger != null) Logger.LogError(exception, exception.Message);
            else AppLog.LogException(exception);
            OnMessageLogged(new DataTaskMessageEventArgs(DataTaskMessageKind.Exception, exception.Message, true, null, exception));
        }

        /// <summary>
        /// Raises ShowWarningRequest on the UI thread and waits for the answer in args.
        /// </summary>
        protected void ShowWarning(string text, string caption, UiMessageBoxIcon icon, DataSourceEventArgs args)
        {
            var handler = ShowWarningRequest;
            if (handler == null) return;

            if (UiSystem.IsInitialized && UiSystem.Context != null && SynchronizationContext.Current != UiSystem.Context)
                UiSystem.Context.Send(state => handler(text, caption, icon, args), null);
            else
                handler(text, caption, icon, args);
        }

        protected virtual void OnMessageLogged(DataTaskMessageEventArgs args)
        {
            MessageLogged?.Invoke(this, args);
        }
    }
}
