using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Runs ActionAsync every Interval until the token is canceled or Stop is called; a run
    /// starts only after the previous one ended. Errors of a run are logged and do not stop the
    /// timer.
    /// </summary>
    public abstract class AsyncTaskTimer
    {
        private readonly CancellationTokenSource stopSource;
        private readonly CancellationToken token;
        private Task loop;

        protected AsyncTaskTimer(CancellationToken token, TimeSpan interval, ILogger logger)
        {
            stopSource = CancellationTokenSource.CreateLinkedTokenSource(token);
            this.token = stopSource.Token;
            Interval = interval;
            Logger = logger;
        }

        public TimeSpan Interval { get; }

        protected ILogger Logger { get; }

        public abstract Task ActionAsync(CancellationToken token);

        public void Start()
        {
            if (loop != null)
                return;
            loop = Task.Run(RunLoop);
        }

        /// <summary>
        /// Ends the runs; a run in progress is asked to cancel.
        /// </summary>
        public void Stop()
        {
            stopSource.Cancel();
        }

        private async Task RunLoop()
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(Interval, token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
                try
                {
                    await ActionAsync(token);
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested)
                {
                    return;
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, "{Timer} run failed", GetType().Name);
                }
            }
        }
    }
}
