/*
 * Starts the main program through its runner against a fresh MariaDB database and a temporary home
 * folder per test, then checks argument handling, login, the main window's menus and a refused
 * licence. The constructor recreates the database and writes the config file the runner reads from
 * the home folder; Dispose removes the folder and the timers. NewRunner copies the parsed
 * arguments onto a runner the way the program does, and AddUser saves a password-protected user
 * once the environment is prepared. Dialogs shown while the runner blocks are answered by Windows
 * Forms timers, which tick on the same UI thread during the modal loops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using MySqlConnector;
using Xunit;

// Windows Forms under Mono runs one user interface at a time: the window tests don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Muitine.Tests.Application
{
    /// <summary>
    /// The main program's start through its own runner, on a home folder of the test's own with the
    /// MariaDB test database that .ci/run prepares (user muitine_test). The runner keeps static state
    /// (the user interface, the environment), so these tests run one after another in one class.
    /// </summary>
    public class MainProgramTests : IDisposable
    {
        /// <summary>
        /// Names no database, so the constructor can drop and create one with it; the config adds
        /// the database to the same server and credentials.
        /// </summary>
        private const string Server = "Server=127.0.0.1;Port=3306;User ID=muitine_test;Password=muitine_test";
        private const string Database = "muitine_test_main";
        private readonly List<Timer> timers = new List<Timer>();
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty home folder
        /// and a freshly created database.
        /// </summary>
        private readonly string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "muitine-main-" + Guid.NewGuid().ToString("N"))).FullName;

        public MainProgramTests()
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                // Dropping first means rows saved by an earlier test never reach the next one.
                new MySqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database + " CHARACTER SET utf8mb4", connection).ExecuteNonQuery();
            }
            Directory.CreateDirectory(Path.Combine(home, "cfg"));
            File.WriteAllText(Path.Combine(home, "cfg", "muitine.config.json"),
                "{ \"AppSettings\": { \"ConnectionString\": \"" + Server + ";Database=" + Database + "\", \"MuitineServerAddress\": \"http://127.0.0.1:5000\" } }");
        }

        public void Dispose()
        {
            // Timers are disposed before the folder goes, so no late Tick acts on a finished test.
            timers.ForEach(timer => timer.Dispose());
            Directory.Delete(home, true);
        }

        private MuitineApplicationRunner NewRunner(string[] args)
        {
            // As Program.Main joins the arguments to the runner.
            var arguments = new MainApplicationArguments(args);
            var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false };
            runner.DefaultApplicationUser = arguments.DefaultUser;
            runner.DefaultApplicationPassword = arguments.DefaultPassword;
            runner.ApplicationId = arguments.ApplicationId;
            runner.IgnoreUpdate = arguments.IgnoreUpdate;
            // The checksum argument sets the mode that skips the password, as the first test
            // asserts through IgnorePasswordMode.
            runner.SetWithoutPasswordMode(arguments.CheckSum);
            runner.Signature = arguments.Signature;
            return runner;
        }

        private void AddUser(MuitineEnvironment environment, string code, string password)
        {
            var user = new muitvart { user_kod = code, user_name = "Test " + code, IsPasswordRequired = true };
            // The password is set through ChangePassword rather than stored directly.
            user.ChangePassword(password);
            var database = environment.ConnectionData.CreateDatabase();
            // The table is created on demand, as the fresh database holds none yet.
            database.EnsureTable(typeof(muitvart));
            database.Save(user, true);
        }

        /// <summary>
        /// Runs the action on the user interface thread once a form of the type shows (the topmost
        /// one, the last opened).
        /// </summary>
        private void WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 200 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                // Forms are polled every 200 ms; only a visible one counts, and the last of its
                // type is the most recently opened.
                var form = System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault(item => item.Visible);
                if (form == null) return;
                // Stopping before the action makes it run only once, even if the action takes
                // longer than the interval.
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        [Fact]
        public void UpdateRunnerArgumentsReachTheRunnerAndSkipThePassword()
        {
            UiThread.Run(() =>
            {
                // The quotes around 01 must be removed by the argument parsing, since the user is
                // expected as plain 01.
                var runner = NewRunner(new[] { "--user=\"01\"", "--checksum=5CAN" });
                var environment = (MuitineEnvironment)runner.Prepare();
                AddUser(environment, "01", "slaptas");

                Assert.True(environment.IgnorePasswordMode);
                Assert.Equal("01", environment.ConnectionData.ApplicationUser);
                // Nothing here answers a login dialog, so this only returns because the password
                // is skipped.
                Assert.True(environment.ConnectUser());
                Assert.Equal("01", environment.UserName);
            });
        }

        [Fact]
        public void LoginRefusesAWrongPasswordThenAcceptsTheRightOne()
        {
            UiThread.Run(() =>
            {
                var runner = NewRunner(new[] { "--user=01" });
                var environment = (MuitineEnvironment)runner.Prepare();
                AddUser(environment, "01", "slaptas");
                int tries = 0, refusals = 0;
                var refusingBoxes = new HashSet<Form>();
                // Forms already open are captured now and ignored, so only dialogs of this login
                // are handled.
                var leftOpen = System.Windows.Forms.Application.OpenForms.OfType<Form>().ToList();
                // One step at a time: the wrong password, the box that refuses it, then the right one.
                var timer = new Timer { Interval = 200 };
                timers.Add(timer);
                timer.Tick += (sender, e) =>
                {
                    // The dialogs only: a window an earlier test left open doesn't count.
                    var dialogs = System.Windows.Forms.Application.OpenForms.OfType<Form>().Where(item => item.Visible && item.Modal && !leftOpen.Contains(item)).ToList();
                    // A refusal box is a modal dialog with no password field; the password box is
                    // the masked field of the login dialog.
                    var box = dialogs.LastOrDefault(item => !AllControls(item).OfType<TextBox>().Any(text => text.UseSystemPasswordChar));
                    var passwordBox = dialogs.SelectMany(AllControls).OfType<TextBox>().FirstOrDefault(item => item.UseSystemPasswordChar);
                    if (box != null)
                    {
                        // A box is counted once: under load a close asked while it still opens is asked again.
                        if (refusingBoxes.Add(box))
                            refusals++;
                        box.Close();
                    }
                    else if (passwordBox != null && tries == refusals)
                    {
                        tries++;
                        passwordBox.Text = tries == 1 ? "neteisingas" : "slaptas";
                        // Clicked from the message loop, as a user clicks: Mono fires no timer whose Tick still
                        // runs, so a refusal box opened inside this Tick (the save done before its await) stayed open.
                        var accept = (Button)passwordBox.FindForm().AcceptButton;
                        accept.BeginInvoke(new Action(accept.PerformClick));
                    }
                };
                timer.Start();

                // Blocks in the modal login dialog while the timer above drives it from the same
                // thread.
                var connected = environment.ConnectUser();
                timer.Stop();
                Assert.True(connected);
                Assert.Equal(2, tries);
                Assert.Equal(1, refusals);
                Assert.True(environment.IsConnected);
                Assert.Equal("01", environment.UserName);
            });
        }

        /// <summary>
        /// Yields depth first: each control, then all of its descendants, never the parent passed
        /// in.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (var child in AllControls(control)) yield return child;
            }
        }

        [Fact]
        public void MainWindowOpensWithEveryModulesMenuAndClosesCleanly()
        {
            UiThread.Run(() =>
            {
                var runner = NewRunner(new[] { "--user=01", "--password=slaptas" });
                var environment = (MuitineEnvironment)runner.Prepare();
                AddUser(environment, "01", "slaptas");
                Assert.True(environment.ConnectUser());
                string[] tabs = null;
                int panels = 0, commands = 0;
                // Any visible form qualifies; the ribbon is read from the main form while it is
                // still open, then closing the form ends the run.
                WhenShown<Form>(form =>
                {
                    var ribbon = UiSystem.MainForm.Ribbon;
                    tabs = ribbon.UiTabs.Select(tab => tab.Text).ToArray();
                    panels = ribbon.UiTabs.Sum(tab => tab.UiPanels.Count);
                    commands = ribbon.UiTabs.Sum(tab => tab.UiPanels.Sum(panel => panel.UiItems.Count));
                    form.Close();
                });

                // Returns once the main window has been closed by the action above.
                runner.RunConnected(environment);

                Assert.False(runner.IsClosedWithException);
                Assert.True(tabs.Length > 1, string.Join(", ", tabs));
                Assert.Contains("Dokumentas", tabs);
                // Each tab is expected to hold at least one panel on average and the panels more
                // commands than there are panels.
                Assert.True(panels >= tabs.Length && commands > panels, panels + " panels, " + commands + " commands");
            });
        }

        [Fact]
        public void ARefusedLicenceStopsTheStart()
        {
            UiThread.Run(() =>
            {
                Directory.CreateDirectory(Path.Combine(home, "SYSTEM"));
                // A licence description of type INDIVIDUAL is written where the licence manager
                // reads it, which this test expects to be refused.
                File.WriteAllText(Path.Combine(home, "SYSTEM", LicenceManager.LicenceInfoFileName), "{ \"Type\": \"INDIVIDUAL\" }");
                var runner = NewRunner(new string[0]);
                bool loginAsked = false;
                // Closing any form that shows keeps the test from hanging; the flag proves no
                // login was reached.
                WhenShown<Form>(form => { loginAsked = true; form.Close(); });

                runner.Run();

                Assert.True(runner.IsClosedWithException);
                Assert.IsType<ILICException>(runner.CloseException);
                Assert.False(loginAsked);
                // No database was opened, so the refusal came before any connection.
                Assert.Null(runner.ApplicationEnvironment.Database);
            });
        }
    }
}
