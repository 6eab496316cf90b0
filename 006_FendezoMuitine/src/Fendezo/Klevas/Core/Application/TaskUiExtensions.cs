/*
 * Runs an action after a task ends, on the UI context when there is one, and returns a task that
 * tracks the action.
 */
using System;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Application
{
    public static class TaskUiExtensions
    {
        /// <summary>
        /// Runs the action on the user interface thread once the task has ended.
        /// </summary>
        public static Task ContinueWithUiExt(this Task task, Action action)
        {
            var completion = new TaskCompletionSource<bool>();
            // The continuation runs whatever the task's outcome. The task's own fault or
            // cancellation is not passed on; only the action's result is.
            task.ContinueWith(previous =>
            {
                void Run()
                {
                    try
                    {
                        action();
                        completion.SetResult(true);
                    }
                    catch (Exception ex)
                    {
                        completion.SetException(ex);
                    }
                }

                // Post queues Run on the UI context and returns at once; the returned task
                // completes only when Run has finished.
                if (UiSystem.Context != null)
                    UiSystem.Context.Post(state => Run(), null);
                else
                    Run();
            });
            return completion.Task;
        }
    }
}
