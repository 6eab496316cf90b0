/*
 * Drives the whole main-window ribbon from two WinForms timers on the user interface thread. The
 * closer ticks every 100 ms and closes each visible modal dialog, recording exception boxes
 * against the command held in `current`. The stepper ticks every 300 ms: it closes leftover
 * screens, takes one queued command, checks whether it is enabled and raises its Click. Commands
 * are collected from the tabs and quick-access panels and filtered by the MUITINE_SWEEP prefixes.
 * When the queue first runs dry, a second pass opens a new document, keeps the forms it opened,
 * clicks the document commands and then lets those forms close. The FormClosing handler cancels
 * every close of the main window until `finished` is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// Clicks every enabled command of the main window's ribbon (drop-down items included), one
    /// after another on the user interface thread, closes the screens each opens, and notes each
    /// exception box shown with the command that showed it. Then opens a new BD and, with it open,
    /// clicks the document commands again and closes it. Closes the main window at the end.
    /// </summary>
    internal class MenuSweep
    {
        /// <summary>
        /// Buttons with this text are never queued, although their drop-down children are still
        /// walked.
        /// </summary>
        private static readonly string[] ClosingCommands = { "BaigtiDarba" };
        /// <summary>
        /// Path of the command that opens an empty document in the second pass; Step compares
        /// `current` with it to know when to capture the document's forms.
        /// </summary>
        private const string NewDocument = "Dokumentas > Naujas > NaujasBendrasisDokumentas > Tuscias";
        /// <summary>
        /// Comma-separated path prefixes; when unset or empty, every command passes the filter in
        /// Collect.
        /// </summary>
        private static readonly string Only = System.Environment.GetEnvironmentVariable("MUITINE_SWEEP");
        /// <summary>
        /// Forms opened by the new document; CloseScreens leaves them open until the document pass
        /// is over.
        /// </summary>
        private readonly List<Form> kept = new List<Form>();
        private readonly List<string> failures;
        private readonly Queue<KeyValuePair<string, IUiRibbonButton>> commands = new Queue<KeyValuePair<string, IUiRibbonButton>>();
        /// <summary>
        /// A modal dialog runs its own message loop, which still delivers timer ticks, so this
        /// timer can close dialogs while a click is still blocked inside ShowDialog.
        /// </summary>
        private readonly Timer closer = new Timer { Interval = 100 };
        private readonly Timer stepper = new Timer { Interval = 300 };
        private Form main;
        private string current = "start";
        /// <summary>
        /// `busy` stops Step from running again when a click shows a dialog whose message loop lets
        /// another stepper tick in before the first returns.
        /// </summary>
        private bool busy, finished, withDocument;
        /// <summary>
        /// Ticks spent waiting for the document's forms; at most 30, which is about 9 s at 300 ms.
        /// </summary>
        private int waits;

        /// <summary>
        /// Made on the user interface thread before the start: the dialogs of the start are closed
        /// (and its exception boxes noted) too.
        /// </summary>
        public MenuSweep(List<string> failures)
        {
            this.failures = failures;
            closer.Tick += (sender, e) => CloseDialogs();
            closer.Start();
        }

        public int Clicked { get; private set; }

        public void Start(Form mainForm)
        {
            main = mainForm;
            // A command that tries to close the program is recorded and the close is cancelled, so
            // the sweep keeps its window; only the final Close in Step gets through.
            main.FormClosing += (sender, e) =>
            {
                if (finished) return;
                e.Cancel = true;
                failures.Add(current + ": closes the program");
            };
            CollectAll(Only);
            stepper.Tick += (sender, e) => Step();
            stepper.Start();
        }

        /// <summary>
        /// Queues the commands whose paths start with one of the prefixes of each list given.
        /// </summary>
        private void CollectAll(params string[] only)
        {
            // Tab items get paths such as "Tab > Panel > Button", and quick-access items get
            // "QuickAccess > Panel > Button".
            foreach (var tab in UiSystem.MainForm.Ribbon.UiTabs)
                foreach (var panel in tab.UiPanels)
                    foreach (var item in panel.UiItems)
                        Collect(tab.Text + " > " + panel.Text, item, only);
            foreach (var panel in UiSystem.MainForm.Ribbon.UiControls.OfType<IUiRibbonPanel>())
                foreach (var item in panel.UiItems)
                    Collect("QuickAccess > " + panel.Text, item, only);
        }

        private void Collect(string path, IUiRibbonItem item, string[] only)
        {
            var button = item as IUiRibbonButton;
            // A non-button item is dropped together with everything below it.
            if (button == null || ClosingCommands.Contains(button.Text)) return;
            // Only leaf buttons are queued; a button with drop-down items is never clicked itself,
            // only its children through the recursion below. Each entry of `only` must match, and
            // within one entry any comma-separated prefix is enough: with only = {null,
            // "Pildymas"}, "Pildymas > A > B" is queued but "Dokumentas > A > B" is not.
            if (button.UiDropDownItems.Count == 0 && only.All(list => string.IsNullOrEmpty(list) || list.Split(',').Any(prefix => (path + " > " + button.Text).StartsWith(prefix, StringComparison.Ordinal))))
                commands.Enqueue(new KeyValuePair<string, IUiRibbonButton>(path + " > " + button.Text, button));
            foreach (var child in button.UiDropDownItems)
                Collect(path + " > " + button.Text, child, only);
        }

        private void Step()
        {
            if (busy) return;
            busy = true;
            try
            {
                // On the tick after the new-document click, capture the non-modal forms it opened.
                // If there are none yet, return and retry for up to 30 ticks, then go on without
                // them.
                if (withDocument && current == NewDocument && kept.Count == 0)
                {
                    kept.AddRange(System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form != main && !form.Modal));
                    if (kept.Count == 0 && ++waits < 30) return;
                }
                // Closes whatever the previous click left open, except the main window and the
                // kept document forms.
                CloseScreens();
                if (commands.Count == 0 && !withDocument)
                {
                    withDocument = true;
                    // This first call queues only the new-document command. The document commands
                    // are added only if that command passed the filter.
                    CollectAll(Only, NewDocument);
                    // The Dokumentas bar closes the document: it comes last.
                    if (commands.Count > 0)
                        foreach (var prefix in new[] { "Pildymas", "QuickAccess", "Dokumentas >  > " })
                            CollectAll(Only, prefix);
                }
                // Clearing `kept` lets CloseScreens close the document on the next tick, and the
                // new `current` credits any exception box from that close to it.
                if (commands.Count == 0 && kept.Count > 0)
                {
                    kept.Clear();
                    current = "closing the document";
                    return;
                }
                if (commands.Count == 0)
                {
                    // Both timers stop and `finished` is set before Close, so the FormClosing
                    // handler lets this close through.
                    stepper.Stop();
                    closer.Stop();
                    finished = true;
                    main.Close();
                    return;
                }
                var command = commands.Dequeue();
                current = command.Key;
                var button = command.Value;
                bool enabled;
                try
                {
                    // A null getter counts as enabled. A getter that throws is recorded, and its
                    // command is skipped.
                    enabled = button.IsEnabledGetter == null || button.IsEnabledGetter();
                }
                catch (Exception ex)
                {
                    failures.Add(current + ": enabled check " + ex);
                    return;
                }
                // Each path is logged before it is clicked, so if the program hangs, the log ends
                // at the command that caused it.
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "muitine-menusweep.log"), current + (enabled ? "" : " (disabled)") + "\n");
                if (!enabled) return;
                Clicked++;
                try
                {
                    // Calls the protected Control.OnClick on the native control, which raises its
                    // Click handlers the way a user click would. Reflection wraps a handler's
                    // exception in TargetInvocationException, so the inner exception is recorded.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke((Control)button.NativeControl, new object[] { EventArgs.Empty });
                }
                catch (TargetInvocationException ex)
                {
                    failures.Add(current + ": " + ex.InnerException);
                }
            }
            finally
            {
                busy = false;
            }
        }

        private void CloseScreens()
        {
            // ToList takes a snapshot, because closing a form changes OpenForms while it is being
            // read.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form != main && !kept.Contains(form)).ToList())
                Close(form);
        }

        private void CloseDialogs()
        {
            // Only visible modal dialogs are closed here; non-modal screens wait for CloseScreens
            // on the next step.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form != main && form.Modal && form.Visible).ToList())
                Close(form);
        }

        private void Close(Form form)
        {
            if (form.IsDisposed) return;
            // An exception box is recognised by a title ending in "Exception". Its label texts and
            // its first text box are joined into the failure and also written to the log.
            if (form.Text.EndsWith("Exception", StringComparison.Ordinal))
            {
                var details = AllControls(form).OfType<TextBox>().FirstOrDefault();
                failures.Add(current + ": " + string.Join(" ", AllControls(form).OfType<Label>().Select(label => label.Text)) + "\n" + details?.Text);
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "muitine-menusweep.log"), "  " + failures.Last() + "\n");
            }
            try
            {
                form.Close();
                // A visible non-modal form that is still undisposed after Close had its closing
                // cancelled, so it is disposed instead.
                if (!form.IsDisposed && form.Visible && !form.Modal) form.Dispose();
            }
            catch (Exception ex)
            {
                failures.Add(current + ": closing " + form.Text + ": " + ex);
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            // Walks depth-first, yielding each control before its children.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (var child in AllControls(control)) yield return child;
            }
        }
    }
}
