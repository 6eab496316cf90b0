using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// One thread for every test that runs the program's windows. Mono's Windows Forms hands the
    /// work posted to its synchronization context to the thread that made the first one, so all
    /// the windows live on that one thread, as the program's do; each test starts there with no
    /// context of its own, as Program.Main starts.
    /// </summary>
    internal static class UiThread
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static UiThread()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private static string hung;

        public static void Run(Action test)
        {
            if (hung != null) throw new TimeoutException("The user interface thread hangs in an earlier test, " + hung);
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    SynchronizationContext.SetSynchronizationContext(null);
                    test();
                }
                catch (Exception ex)
                {
                    failure = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    done.Set();
                }
            });
            if (!done.Wait(TimeSpan.FromMinutes(10)))
            {
                // The windows still open tell where it stopped (read from here: their thread is busy).
                hung = "with these windows open: " + string.Join(", ", System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                    .Select(form => form.GetType().Name + " '" + form.Text + "'" + (form.Visible ? "" : " (hidden)"))) + ".";
                throw new TimeoutException("The user interface thread hangs: the test's windows never came to their end, " + hung);
            }
            failure?.Throw();
        }
    }
}
