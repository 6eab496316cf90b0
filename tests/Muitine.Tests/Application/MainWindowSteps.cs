using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// The program's main window as a user works in it: steps taken one after another.
    /// </summary>
    internal static class MainWindowSteps
    {
        /// <summary>
        /// Runs the connected program, takes the steps a second apart in its main window, then closes it.
        /// </summary>
        public static void Run(MuitineApplicationRunner runner, MuitineEnvironment environment, params Action[] steps)
        {
            var queue = new Queue<Action>(steps);
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (sender, e) =>
            {
                if (UiSystem.MainForm == null)
                    return;
                if (queue.Count > 0)
                {
                    // The next step waits a second after this one ends, so the work this one posted goes first
                    // (a step that outlasted the second ran the next before its new window was there).
                    timer.Stop();
                    queue.Dequeue()();
                    timer.Start();
                }
                else
                {
                    timer.Stop();
                    ((Form)UiSystem.MainForm.NativeControl).Close();
                }
            };
            timer.Start();
            runner.RunConnected(environment);
            timer.Dispose();
        }
    }
}
