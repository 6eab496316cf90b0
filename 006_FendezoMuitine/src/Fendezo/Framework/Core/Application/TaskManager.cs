/*
 * Starts an action or an async function on a task scheduler and attaches a continuation that
 * reports a failure to the given handler or to AppLog. The caller gets the continuation, which
 * ends after the report, not the started task itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Starts the environment's background work. A failure goes to exceptionHandler, or to the
    /// log when there is none.
    /// </summary>
    public class TaskManager
    {
        public Task StartNew(Action action, Action<Exception> exceptionHandler = null, TaskScheduler scheduler = null, CancellationToken? cancellationToken = null)
        {
            var task = Task.Factory.StartNew(action, cancellationToken ?? CancellationToken.None, TaskCreationOptions.None, scheduler ?? TaskScheduler.Default);
            return WatchTask(task, exceptionHandler);
        }

        public Task StartNew(Func<Task> function, Action<Exception> exceptionHandler = null, TaskScheduler scheduler = null, CancellationToken? cancellationToken = null)
        {
            // StartNew with a Func<Task> yields a Task<Task>. Unwrap gives a task that ends with
            // the function's own task, so a failure after its first await is still seen.
            var task = Task.Factory.StartNew(function, cancellationToken ?? CancellationToken.None, TaskCreationOptions.None, scheduler ?? TaskScheduler.Default).Unwrap();
            return WatchTask(task, exceptionHandler);
        }

        private static Task WatchTask(Task task, Action<Exception> exceptionHandler)
        {
            return task.ContinueWith(finished =>
            {
                // A cancelled or successful task reports nothing, and the continuation then ends
                // successfully.
                if (!finished.IsFaulted) return;
                // The first inner exception is reported, since the AggregateException holds the
                // real one inside.
                var exception = finished.Exception.InnerException ?? finished.Exception;
                if (exceptionHandler != null) exceptionHandler(exception);
                else AppLog.LogException(exception);
            }, TaskScheduler.Default);
        }
    }
}
