/*
 * Runs the administration features end to end against a database and home folder of each test's
 * own. Each test builds a runner for a user code, prepares and connects an environment, and then
 * works backups, the health mail, ribbon commands, user editing, parameter copying, imports and
 * updates. The processes that StartStub launches listen on ports reserved in the fields, and the
 * constructor writes those ports into the settings; Dispose stops any process still running.
 * UI-bound bodies run through UiThread.Run and use WinForms timers to act on windows that open
 * while a blocking call such as RunConnected, CopyParameter or PerformDeleteRecord is waiting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Fendezo.Framework.Core.Utilities;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Backup;
using Fendezo.Muitine.Core.Application.External;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Core.Application.Updater;
using Fendezo.Muitine.Core.Runners;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.Bd;
using Muitine.Tests.Application;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Muitine.Tests.Administration
{
    /// <summary>
    /// The administration jobs through the program's own classes, on a database and home folder of
    /// the test's own, the administrator 00 connected: backups, the health report by mail, the
    /// Core module's commands on the main window.
    /// </summary>
    public class AdministrationTests : TestDatabase
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test reserves its own ports. The
        /// constructor writes mailPort, sitePort and lanPort into the settings, so the processes
        /// started later must listen on these same values.
        /// </summary>
        private readonly int mailPort = StandIns.FreePort();
        private readonly int sitePort = StandIns.FreePort();
        private readonly int lanPort = StandIns.FreePort();
        /// <summary>
        /// Holds every process started through StartStub, so that Dispose can stop the ones still
        /// running even when a test fails partway through.
        /// </summary>
        private readonly List<Process> stubs = new List<Process>();

        public AdministrationTests() : base("admin")
        {
            // The fragment begins with a comma and carries the keys as JSON members, with the port
            // as a number. For example, with mailPort 5002 it holds "SupportMailPort": 5002.
            // Update, support-mail and LAN addresses all point at 127.0.0.1.
            WriteSettings(", \"UpdatesAddress\": \"http://127.0.0.1:" + sitePort + "\", \"SupportMailServer\": \"127.0.0.1\", \"SupportMailPort\": " + mailPort +
                ", \"SupportMailAddress\": \"support@localhost\"", "http://127.0.0.1:" + lanPort);
        }

        public override void Dispose()
        {
            // Kills and waits for each process still running, and only then calls the base
            // cleanup, so none of them is alive while base.Dispose runs.
            stubs.Where(stub => !stub.HasExited).ToList().ForEach(stub => { stub.Kill(); stub.WaitForExit(); });
            base.Dispose();
        }

        /// <summary>
        /// Starts a stand-in of stubs/ from its build output on the port, with a folder of its own,
        /// and waits until it answers.
        /// </summary>
        private string StartStub(string project, string program, int port)
        {
            // The folder lies under home and is passed in quotes, so a path that contains spaces
            // stays a single argument. Callers read the process's output from this folder or place
            // its inputs there.
            var folder = Path.Combine(home, project);
            stubs.Add(StandIns.Start(project, program, port, $"\"{folder}\""));
            return folder;
        }

        /// <summary>
        /// Each call returns a fresh runner that uses home for both folders, has no splash screen,
        /// and takes the given user as its default login. The default password "slaptas" is the one
        /// AddUser sets.
        /// </summary>
        private MuitineApplicationRunner NewRunner(string user, string password = "slaptas") =>
            new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = user, DefaultApplicationPassword = password };

        private static void AddUser(MuitineEnvironment environment, string code)
        {
            // Writes the user straight through the database with the password "slaptas", after
            // making sure the table exists. Connect relies on this so the user is present before
            // ConnectUser is called.
            var user = new muitvart { user_kod = code, user_name = "Test " + code, IsPasswordRequired = true };
            user.ChangePassword("slaptas");
            var database = environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(muitvart));
            database.Save(user, true);
        }

        private MuitineEnvironment Connect(MuitineApplicationRunner runner, string user)
        {
            // The runner's default user must name the same code as the user argument, or
            // ConnectUser would not find the account that is added here.
            var environment = (MuitineEnvironment)runner.Prepare();
            AddUser(environment, user);
            Assert.True(environment.ConnectUser());
            return environment;
        }

        private static BackupsManager RunBackups(MuitineEnvironment environment, BackupsManagerMode mode, BackupFileInfo source = null, string file = null)
        {
            // Runs one backup action synchronously and fails the test if the manager recorded an
            // exception. The source argument is the backup acted on, and file is the outside zip
            // used by Download and Upload.
            var manager = new SqliteBackupsManager(environment, null) { Mode = mode, SourceFileInfo = source, ExternalFileName = file };
            manager.Run();
            Assert.Null(manager.Exception);
            return manager;
        }

        /// <summary>
        /// Codes are trimmed and sorted so the result does not depend on padding or row order. For
        /// example, "02" saved after "00" still yields ["00", "02"].
        /// </summary>
        private static List<string> UserCodes(MuitineEnvironment environment) =>
            environment.Database.Select<muitvart>(null).Select(user => user.user_kod.Trim()).OrderBy(code => code).ToList();

        private static IEnumerable<Control> AllControls(Control control) =>
            new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));

        [Fact]
        public void RestoredBackupTakesBackTheDatabaseAndFilesAndGoesAfterDownloadDeleteUpload()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                var file = Path.Combine(environment.WorkDirectory, "pastabos.txt");
                File.WriteAllText(file, "before");

                // The backup is taken while only 00 exists and the file reads "before". Both are
                // changed afterwards, so the restore can be told apart from the current state.
                var backup = RunBackups(environment, BackupsManagerMode.Create).Result.FileInfo;
                AddUser(environment, "02");
                File.WriteAllText(file, "after");
                Assert.Equal(new[] { "00", "02" }, UserCodes(environment));

                // A restore must drop user 02 and bring back the file's earlier text.
                RunBackups(environment, BackupsManagerMode.Restore, backup);
                Assert.Equal(new[] { "00" }, UserCodes(environment));
                Assert.Equal("before", File.ReadAllText(file));

                // Download writes the backup out to copy.zip. After Delete the list is empty, and
                // Upload brings the copy back under its own file name.
                var copy = Path.Combine(home, "copy.zip");
                RunBackups(environment, BackupsManagerMode.Download, backup, copy);
                RunBackups(environment, BackupsManagerMode.Delete, backup);
                Assert.Empty(RunBackups(environment, BackupsManagerMode.GetBackupFileInfo).Result.List);
                Assert.Equal("copy.zip", RunBackups(environment, BackupsManagerMode.Upload, file: copy).Result.FileInfo.Name);
                Assert.Single(RunBackups(environment, BackupsManagerMode.GetBackupFileInfo).Result.List);

                // The copy is overwritten with plain text so that Upload must fail. The manager is
                // built by hand because RunBackups would assert that no exception occurred.
                File.WriteAllText(copy, "not a zip");
                var refused = new SqliteBackupsManager(environment, null) { Mode = BackupsManagerMode.Upload, ExternalFileName = copy };
                refused.Run();
                Assert.NotNull(refused.Exception);
                // The refused upload adds no entry, so the one earlier backup is still the only
                // one listed.
                Assert.Single(RunBackups(environment, BackupsManagerMode.GetBackupFileInfo).Result.List);
            });
        }

        [Fact]
        public void HealthReportReachesTheSupportMailServer()
        {
            // The mail process listens on mailPort, which the settings name as the support server,
            // and stores each message it receives as an .eml file in this folder.
            var folder = StartStub("MailServer", "mailserver.exe", mailPort);

            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                var monitor = new HealthMonitorRunner(environment) { HealthAction = HealthAction.SendMail };
                // Takes the place of the mail form: it fills a sender address and sends at once,
                // so no dialog waits for input.
                monitor.SendMailFormCaller += (message, e) =>
                {
                    message.UserMail = "tester@example.lt";
                    message.Send();
                };
                monitor.Run();

                Assert.Null(monitor.Exception);
                // One ping result must target the support server's address and port and succeed.
                // The first result is checked separately and labelled "database".
                Assert.Contains(monitor.Report.PingResults, result => result.Address == "127.0.0.1:" + mailPort && result.IsSuccess);
                Assert.True(monitor.Report.PingResults[0].IsSuccess, "database");
            });

            // Single fails unless exactly one message arrived. The checks then look for the
            // recipient taken from the settings, the subject and an attachment header.
            var mail = File.ReadAllText(Directory.GetFiles(folder, "*.eml").Single());
            Assert.Contains("X-Envelope-To: support@localhost", mail);
            Assert.Contains("Subject: CheckOfProgramsHealth", mail);
            Assert.Contains("filename=", mail);
        }

        /// <summary>
        /// Opens the main window and gives its ribbon's commands ("tab > command") once shown,
        /// closing it then.
        /// </summary>
        private static string[] RibbonCommands(MuitineApplicationRunner runner, MuitineEnvironment environment)
        {
            // Stays null if the tick never reached the ribbon, because RunConnected returns only
            // after the main window has been closed.
            string[] commands = null;
            // A WinForms timer ticks on the UI thread while RunConnected runs the message loop, so
            // the tick can read the ribbon and close the window from inside that loop.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Ticks that come before the main window exists or is visible do nothing.
                if (UiSystem.MainForm == null || !((Form)UiSystem.MainForm.NativeControl).Visible) return;
                // Stopped first so that no later tick reads the ribbon again while the window is
                // closing.
                timer.Stop();
                // Each entry pairs a tab with an item, for example "Parametrai >
                // KeistiSlaptazodi", across every panel of every tab.
                commands = UiSystem.MainForm.Ribbon.UiTabs
                    .SelectMany(tab => tab.UiPanels.SelectMany(panel => panel.UiItems.Select(item => tab.Text + " > " + item.Text))).ToArray();
                ((Form)UiSystem.MainForm.NativeControl).Close();
            };
            timer.Start();

            // Blocks until the tick closes the main window.
            runner.RunConnected(environment);
            timer.Dispose();
            return commands;
        }

        /// <summary>
        /// 00 connects as the administrator and 01 as an ordinary user. Both must see the common
        /// commands, but only 00 sees the two administration ones.
        /// </summary>
        [Theory]
        [InlineData("00", true)]
        [InlineData("01", false)]
        public void CoreCommandsStandOnTheirBarsAndTheAdministratorsOnlyForHim(string user, bool isAdministrator)
        {
            UiThread.Run(() =>
            {
                var runner = NewRunner(user);
                var commands = RibbonCommands(runner, Connect(runner, user));

                Assert.Contains("Parametrai > KeistiSlaptazodi", commands);
                Assert.Contains("Kita > SistemosTikrinimas", commands);
                Assert.Contains("Pagalba > Kontaktai", commands);
                Assert.Equal(isAdministrator, commands.Contains("Parametrai > DuomSaug"));
                Assert.Equal(isAdministrator, commands.Contains("Parametrai > DuomenuBaziuTvarkymas"));
            });
        }

        [Fact]
        public void BarsRestrictedToAUserAreLeftOutOfHisMenuAndAnAdministratorKeepsThem()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                // Every user, 00 included, receives the same restriction list, so the test shows
                // that only the non-administrator loses those tabs.
                AddUser(environment, "02");
                foreach (var user in new muitvart().GetList<muitvart>(environment, new Expression()))
                {
                    // The value names tabs separated by semicolons, and each named tab is expected
                    // to disappear from 02's ribbon.
                    user.Apribojimai = "Archyvas;Pn";
                    user.Save();
                }

                // 02 is checked first and 00 second. Each login goes through a runner and
                // environment of its own.
                foreach (var user in new[] { "02", "00" })
                {
                    var runner = NewRunner(user);
                    environment = (MuitineEnvironment)runner.Prepare();
                    Assert.True(environment.ConnectUser());
                    var commands = RibbonCommands(runner, environment);
                    Assert.Contains("Parametrai > KeistiSlaptazodi", commands);
                    // Matching the prefix "Archyvas > " checks the whole tab rather than a single
                    // command.
                    Assert.Equal(user == "00", commands.Any(command => command.StartsWith("Archyvas > ")));
                    Assert.Equal(user == "00", commands.Any(command => command.StartsWith("Pn > ")));
                }
            });
        }
    

        [Fact]
        public void LanServerClientsKeepUsersFilesAndBackupsOnTheServer()
        {
            // This LAN server gets a port of its own, separate from the lanPort named in the
            // settings. The test talks to it only over HTTP, outside the UI thread.
            var port = StandIns.FreePort();
            StartStub("MuitineLanServer", "muitinelanserver.exe", port);
            var server = new MuitineServerClient(new HttpClient()) { BaseAddress = new Uri("http://127.0.0.1:" + port) };

            // Calling Wait on a failed task throws AggregateException, which is how the insert of
            // a user with an empty code is expected to fail.
            server.Login("00", "").Wait();
            server.Users.Insert(new UserModel { Code = "02", Name = "Test 02", IsPasswordRequired = true, Password = "slaptas", ConfirmPassword = "slaptas" }).Wait();
            Assert.Throws<AggregateException>(() => server.Users.Insert(new UserModel { Code = "", Name = "Be kodo" }).Wait());
            server.Storage.Save("pastabos.txt", Encoding.UTF8.GetBytes("before")).Wait();
            // The message returned by Create holds the new backup's name, which is then used to
            // find that backup in the list.
            var created = server.Backups.Create().Result.Message;
            var backup = server.Backups.GetList().Result.Single(item => item.Name == created);

            // The user and the file are changed after the backup, so the restore must undo both
            // changes.
            server.Users.Delete(new UserModel { Code = "02" }).Wait();
            server.Storage.Save("pastabos.txt", Encoding.UTF8.GetBytes("after")).Wait();
            Assert.False(server.Backups.Restore(backup).Result.IsError);
            Assert.Equal("Test 02", server.Users.GetRecord("02").Result.Name);
            Assert.Equal("before", Encoding.UTF8.GetString(server.Storage.Download("pastabos.txt").Result));

            // Download returns the backup's bytes, which are uploaded again under a new name once
            // the original has been deleted.
            var copy = server.Backups.Download(backup).Result;
            server.Backups.Delete(backup).Wait();
            server.Backups.Upload("kopija.zip", copy).Wait();
            Assert.Equal("kopija.zip", server.Backups.GetList().Result.Single().Name);

            // A second client that has not logged in yet: a wrong password must fail, and the
            // right one must open a session whose info reports user 02.
            var wrong = new MuitineServerClient(new HttpClient()) { BaseAddress = server.BaseAddress };
            Assert.Throws<AggregateException>(() => wrong.Login("02", "neteisingas").Wait());
            wrong.Login("02", "slaptas").Wait();
            Assert.Equal("02", wrong.GetInfo().Result.UserName);
        }
    

        [Fact]
        public void ParameterIsReadBackAfterARestartAndCopiedToAnotherUserOnly()
        {
            UiThread.Run(() =>
            {
                var location = Path.Combine(home, "kopijos");
                var environment = Connect(NewRunner("00"), "00");
                AddUser(environment, "01");
                // Only 00 has the location set at this point. 01 is added without any parameters.
                environment.CoreModule.BackupLocation.Value = location;

                // Connecting as 02 also adds user 02, and a fresh user starts with an empty
                // location.
                environment = Connect(NewRunner("02"), "02");
                Assert.Equal("", environment.CoreModule.BackupLocation.Value);
                var copy = new UserParametersCopyRunner(environment, "00", "02");
                copy.Run();
                Assert.True(copy.IsCompleted);

                // Each user reconnects through a new runner, so the value is read from the stored
                // parameters rather than from an earlier environment object.
                foreach (var user in new[] { "00", "02" })
                {
                    environment = (MuitineEnvironment)NewRunner(user).Prepare();
                    Assert.True(environment.ConnectUser());
                    Assert.Equal(location, environment.CoreModule.BackupLocation.Value);
                }
                // 01 was never a target of the copy, so its location stays empty.
                environment = (MuitineEnvironment)NewRunner("01").Prepare();
                Assert.True(environment.ConnectUser());
                Assert.Equal("", environment.CoreModule.BackupLocation.Value);
            });
        }
    

        [Fact]
        public void UsersListShowsAnEditedUserAndLosesADeletedOneWithHisParameters()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                AddUser(environment, "01");
                // The value is set and then copied to 01, so 01 has stored parameters that
                // deleting the user must remove.
                environment.CoreModule.BackupLocation.Value = home;
                new UserParametersCopyRunner(environment, "00", "01").Run();
                // The users window's list (Parametrai > Vartotojai), user 01 selected.
                var users = new UsersUiModelListWithPreviewDescriptor(new muitvart().GetList<muitvart>(environment, new Expression()));
                users.Initialize(UiSystem.Instance.Factory);
                users.GetControl();
                var list = users.ListDescriptor;
                // Reads the private headerControl field by reflection in order to call the
                // header's edit and delete actions directly.
                var header = (IUiGridHeaderControl)typeof(UiModelBaseListDescriptor).GetField("headerControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(list);
                // Rebuilt from the grid on each call, so it always reflects the current rows.
                Func<string[]> names = () => list.GridContents.Rows.Select(row => ((muitvart)row.Data).user_name).ToArray();
                // Selecting 01 makes the following edit and delete act on that user.
                list.GridContents.SelectDataRow(list.GridContents.Rows.Single(row => ((muitvart)row.Data).user_kod == "01").Data);

                // Redaguoti, the name changed and saved (Issaugoti).
                header.PerformEditRecord();
                // The newest open form is taken to be the edit form that was just opened.
                var edit = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                ((UserUiModelController)((UiModelForm)((IUiForm)WinFormsWrappers.Get(edit)).Model).Controller).UserNameTextBox.Value = "Pakeistas";
                AllControls(edit).OfType<Button>().Single(button => button.Text == "Issaugoti").PerformClick();
                // Pumps messages up to 100 times, 50 ms apart (about 5 seconds in total), until
                // saving disposes the form. The assertion that follows then shows whether the list
                // took the new name.
                for (var i = 0; i < 100 && !edit.IsDisposed; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(new[] { "Test 00", "Pakeistas" }, names());

                // Pasalinti, answered Taip.
                var timer = new Timer { Interval = 300 };
                // Fires while PerformDeleteRecord waits on its confirmation box and clicks "&Taip"
                // in the newest form. The timer stops first, so the button is clicked only once.
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    AllControls(System.Windows.Forms.Application.OpenForms.OfType<Form>().Last()).OfType<Button>().Single(button => button.Text == "&Taip").PerformClick();
                };
                timer.Start();
                header.PerformDeleteRecord();
                timer.Dispose();
                Assert.Equal(new[] { "Test 00" }, names());
                // The user must be gone from the table as well as from the list.
                Assert.Equal(new[] { "00" }, UserCodes(environment));
                using (var connection = environment.Database.OpenConnection())
                using (var command = connection.CreateCommand())
                {
                    // Raw SQL confirms that none of 01's parameter rows remain. The scalar is
                    // converted to long and compared with 0L.
                    command.CommandText = "SELECT COUNT(*) FROM klevas_parameters WHERE user_code = '01'";
                    Assert.Equal(0L, Convert.ToInt64(command.ExecuteScalar()));
                }
            });
        }

        /// <summary>
        /// The users list's parameter copy takes the parameters of the user picked as the source,
        /// not of the listed user, whose code stays.
        /// </summary>
        [Fact]
        public void ParameterCopyTakesThePickedSourceUsersParametersAndLeavesTheListedUsersCode()
        {
            UiThread.Run(() =>
            {
                var location = Path.Combine(home, "kopijos");
                // 01 is connected and given the location first. Connecting as 00 then adds 00, and
                // 02 is added with no parameters.
                var environment = Connect(NewRunner("01"), "01");
                environment.CoreModule.BackupLocation.Value = location;
                environment = Connect(NewRunner("00"), "00");
                AddUser(environment, "02");
                // The users window's list (Parametrai > Vartotojai), user 00 selected.
                var users = new UsersUiModelListWithPreviewDescriptor(new muitvart().GetList<muitvart>(environment, new Expression()));
                users.Initialize(UiSystem.Instance.Factory);
                users.GetControl();
                // Cast to the concrete descriptor so that CopyParameter can be called.
                var list = (UsersUiModelOrmListDescriptor)users.ListDescriptor;
                // The selected row is kept so the test can check afterwards that its code did not
                // change.
                var row = (muitvart)list.GridContents.Rows.Single(item => ((muitvart)item.Data).user_kod == "00").Data;
                list.GridContents.SelectDataRow(row);

                // In its dialog 01 picked from the list of the copied user, 02 from the other (each
                // committed as Mono's drop-down commits a pick), then Kopijuoti; the message that
                // tells of the copy is left by Testi.
                var picked = false;
                var timer = new Timer { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    // The newest form is either the copy dialog or, once the dialog has been
                    // filled, the message that holds "Testi". Ticks that find neither do nothing,
                    // and the timer keeps ticking until CopyParameter returns.
                    var form = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    if ((WinFormsWrappers.Get(form) as IUiForm)?.Model is ParameterCopyToUiModelForm dialog)
                    {
                        // The picked flag makes sure the dialog is filled only once. Later ticks
                        // only look for the closing message.
                        if (picked) return;
                        picked = true;
                        var controller = (ParameterCopyToUiModelController)dialog.Controller;
                        foreach (var (picker, text) in new[] { (controller.CopyFromUserPicker, "01 - Test 01"), (controller.CopyToUserPicker, "02 - Test 02") })
                        {
                            var combo = (ComboBox)picker.NativeControl;
                            // FindStringExact returns -1 when the text is missing, which would
                            // leave the combo with no selection.
                            combo.SelectedIndex = combo.FindStringExact(text);
                            // Setting SelectedIndex from code does not raise
                            // SelectionChangeCommitted, so the protected method is invoked to
                            // raise it.
                            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
                        }
                        var copy = (Button)dialog.SaveButton.NativeControl;
                        // BeginInvoke queues the click, so this tick returns before Kopijuoti runs
                        // and opens its message.
                        form.BeginInvoke(new Action(copy.PerformClick));
                    }
                    else if (picked)
                        AllControls(form).OfType<Button>().FirstOrDefault(button => button.Text == "Testi")?.PerformClick();
                };
                timer.Start();
                // Blocks until the dialog and its message have closed.
                list.CopyParameter();
                timer.Dispose();
                Assert.Equal("00", row.user_kod);

                // 02 must now hold 01's location, which 00 never had.
                environment = (MuitineEnvironment)NewRunner("02").Prepare();
                Assert.True(environment.ConnectUser());
                Assert.Equal(location, environment.CoreModule.BackupLocation.Value);
            });
        }

        [Fact]
        public void UserWithoutCodeOrWithAnUnrepeatedPasswordIsRefusedAndANewAdministratorLogsIn()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                var nameless = OrmEntityRowCore.CreateRecordByIdentity<muitvart>(environment, null);
                // A code made only of a space counts as having no code, so Save must throw.
                nameless.user_kod = " ";
                nameless.user_name = "Be kodo";
                Assert.Throws<OrmIntegrityException>(() => nameless.Save());

                var user = OrmEntityRowCore.CreateRecordByIdentity<muitvart>(environment, null);
                user.user_kod = "03";
                user.user_name = "Naujas";
                user.IsPasswordRequired = true;
                // The new user is an administrator with a password of his own, checked by logging
                // in with "naujas".
                user.IsAdministrator = true;
                user.ChangePassword("naujas");
                user.Save();
                Assert.Equal(new[] { "00", "03" }, UserCodes(environment));

                environment = (MuitineEnvironment)NewRunner("03", "naujas").Prepare();
                Assert.True(environment.ConnectUser());
                Assert.True(environment.UserManager.IsAdministrator);

                // The connected user changes his password, as Parametrai > KeistiSlaptazodi saves it,
                // once its confirmation repeats it.
                var record = environment.UserManager.UserRecord;
                record.Password = "kitas";
                // The confirmation differs from the password by one letter, so Save must refuse
                // with the message "NesutampaSlaptazodziai" even though ChangePassword has already
                // been called.
                record.ConfirmPassword = "kitass";
                record.ChangePassword(record.Password);
                Assert.Equal("NesutampaSlaptazodziai", Assert.Throws<OrmIntegrityException>(() => record.Save()).Message);
                record.ConfirmPassword = "kitas";
                record.Save();
                // Logging in with "kitas" shows that the second Save stored the changed password.
                environment = (MuitineEnvironment)NewRunner("03", "kitas").Prepare();
                Assert.True(environment.ConnectUser());
            });
        }
    

        /// <summary>
        /// A dBase table as the old program kept it: the header, the field descriptors (name,
        /// type C, length), the records, each after its deletion flag.
        /// </summary>
        private static void WriteDbf(string fileName, (string Name, int Length)[] fields, params string[][] records)
        {
            // For fields (KODAS,10) and (PAVAD1,30): recordLength is 1 + 40 = 41, which is the
            // deletion flag plus the fields. headerLength is 32 + 64 + 1 = 97, which is the main
            // header, two descriptors and the terminator byte.
            int recordLength = 1 + fields.Sum(field => field.Length), headerLength = 32 + 32 * fields.Length + 1;
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(new byte[] { 0x03, 126, 12, 14 });
                // The record count is written as a 4-byte int, then the header and record lengths
                // as 2-byte shorts. BinaryWriter writes these little-endian.
                writer.Write(records.Length);
                writer.Write((short)headerLength);
                writer.Write((short)recordLength);
                // Twenty zero bytes complete the 32-byte main header (4 + 4 + 2 + 2 + 20).
                writer.Write(new byte[20]);
                foreach (var field in fields)
                {
                    var descriptor = new byte[32];
                    // The name starts at offset 0, the type letter sits at 11 and the length at
                    // 16. Every other descriptor byte stays zero.
                    Encoding.ASCII.GetBytes(field.Name).CopyTo(descriptor, 0);
                    descriptor[11] = (byte)'C';
                    descriptor[16] = (byte)field.Length;
                    writer.Write(descriptor);
                }
                // Ends the descriptors. This is the byte counted by the +1 in headerLength.
                writer.Write((byte)0x0D);
                foreach (var record in records)
                {
                    // A space marks a record that is kept. Each value is then padded with spaces
                    // to its field's width, so "LT100" fills 10 bytes.
                    writer.Write((byte)' ');
                    for (int i = 0; i < fields.Length; i++)
                        writer.Write(Encoding.ASCII.GetBytes(record[i].PadRight(fields[i].Length)));
                }
            }
        }

        [Fact]
        public void ImportFromTheOldProgramAddsItsRowsAndLeavesTheKeptOnes()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                var old = Directory.CreateDirectory(Path.Combine(home, "senas")).FullName;
                // LT100 is in both the old table and the database, while LT200 is only in the old
                // table.
                WriteDbf(Path.Combine(old, "orgalie.dbf"), new[] { ("KODAS", 10), ("PAVAD1", 30) },
                    new[] { "LT100", "UAB Senas" }, new[] { "LT200", "UAB Naujas" });
                environment.Database.EnsureTable(typeof(orgalie));
                // The existing row has a different name, so the result shows which side wins.
                environment.Database.Save(new orgalie { kodas = "LT100", pavad1 = "UAB Dabartinis" }, true);

                var importer = new OldMuitineDataImporter(ImportDataType.User, old, home, null);
                importer.Run();

                Assert.Null(importer.Exception);
                var rows = environment.Database.Select<orgalie>(null).OrderBy(row => row.kodas).Select(row => row.kodas.Trim() + " " + row.pavad1.Trim()).ToArray();
                // The kept LT100 row keeps its current name, and LT200 is added from the old
                // table.
                Assert.Equal(new[] { "LT100 UAB Dabartinis", "LT200 UAB Naujas" }, rows);
            });
        }

        /// <summary>
        /// The update dialog asks the program to end from inside itself once the runner has the
        /// installer: the main window closes when the dialog has ended.
        /// </summary>
        [Fact]
        public void CloseAskedFromADialogEndsTheProgramWhenTheDialogHasEnded()
        {
            UiThread.Run(() =>
            {
                var runner = NewRunner("00");
                var environment = Connect(runner, "00");
                // Both flags stay null if the tick never ran, which makes the Assert.True checks
                // fail.
                bool? openWhileAsked = null, closed = null;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    if (UiSystem.MainForm == null || !((Form)UiSystem.MainForm.NativeControl).Visible) return;
                    timer.Stop();
                    var main = (Form)UiSystem.MainForm.NativeControl;
                    // ShowDialog blocks until the dialog has closed.
                    UiSystem.ShowDialog(() =>
                    {
                        var dialog = new WhatsNewUiModelForm("9.1.0");
                        dialog.Initialize(UiSystem.Instance.Factory);
                        var form = (IUiForm)dialog.GetControl();
                        // When the dialog is shown, it asks the program to close, records whether
                        // the main window is still visible right after asking, and then ends
                        // itself.
                        form.UiShown += (s, a) => { UiSystem.Close(); openWhileAsked = main.Visible; form.UiClose(); };
                        return form;
                    });
                    // Once the dialog has ended, the main window should be disposed or hidden.
                    // Otherwise it is closed here, so RunConnected returns and the assertion can
                    // fail instead of hanging.
                    closed = main.IsDisposed || !main.Visible;
                    if (closed == false) main.Close();
                };
                timer.Start();

                runner.RunConnected(environment);
                timer.Dispose();

                Assert.True(openWhileAsked);
                Assert.True(closed);
            });
        }

        [Fact]
        public void ParametersFromTheOldUsersFolderAreKeptForTheUser()
        {
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                var user = Directory.CreateDirectory(Path.Combine(home, "vartotojas")).FullName;
                // One parameter row, Customs / ExportFolder, in the layout WriteDbf produces.
                WriteDbf(Path.Combine(user, "klevas_parameters.dbf"), new[] { ("GROUP_KEY", 20), ("NAME", 30), ("VALUE", 60) },
                    new[] { "Customs", "ExportFolder", "/senas/pmf" });

                var importer = new OldMuitineDataImporter(ImportDataType.Parameters, null, user, null);
                importer.Run();

                Assert.Null(importer.Exception);
                // Load reads the stored value, so the check sees what the import wrote.
                environment.CustomsModule.ExportFolder.Load();
                Assert.Equal("/senas/pmf", environment.CustomsModule.ExportFolder.Value);
            });
        }

        [Fact]
        public void NewerVersionIsDownloadedAndHandedToTheUpdateRunnerAndTheInstalledOneIsNot()
        {
            var site = StartStub("UpdateSite", "updatesite.exe", sitePort);
            var lan = StartStub("MuitineLanServer", "muitinelanserver.exe", lanPort);
            // The LAN server's update info gives 9.2.0, which is read near the end under the LAN
            // licence.
            File.WriteAllText(Path.Combine(lan, "updates", "clientupdateinfo.xml"), "<UpdateInfo><Version>9.2.0</Version></UpdateInfo>");
            Directory.CreateDirectory(site);
            // The installer's text is compared later with the downloaded update.exe.
            File.WriteAllText(Path.Combine(site, "muitine-setup.exe"), "installer 9.1.0");
            var started = Path.Combine(home, "runner.txt");
            // The runner script writes its first argument to runner.txt. It is made executable
            // with chmod so that it can be started as a program.
            File.WriteAllText(Path.Combine(home, ClientUpdateRunner.UpdatesRunnerFile), "#!/bin/sh\necho \"$1\" > \"" + started + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(home, ClientUpdateRunner.UpdatesRunnerFile) + "\"").WaitForExit();

            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                // The updater is resolved from the service container, and the same instance is
                // reused for the first three runs.
                var updater = global::Fendezo.Klevas.FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();
                var info = new MuitineUpdateInfo();
                File.WriteAllText(Path.Combine(site, "clientupdateinfo.xml"), "<UpdateInfo><Version>0.0.0.0</Version><FileName>muitine-setup.exe</FileName></UpdateInfo>");
                updater.Mode = ApplicationUpdaterMode.ReadServerVersion;
                updater.Run();
                info.FillByDownloaded(updater.UpdateInfo).Wait();
                Assert.False(info.IsValidUpdate);
                Assert.Equal("JusNaudojatesNaujausiaVersija", info.ErrorMessage);

                File.WriteAllText(Path.Combine(site, "clientupdateinfo.xml"), "<UpdateInfo><Version>9.1.0</Version><FileName>muitine-setup.exe</FileName></UpdateInfo>");
                updater.Run();
                info.FillByDownloaded(updater.UpdateInfo).Wait();
                Assert.True(info.IsValidUpdate);
                // NewVersion downloads the installer and hands it over to the runner, after which
                // the application must close.
                updater.Mode = ApplicationUpdaterMode.NewVersion;
                updater.Run();
                Assert.Null(((SimpleDataTaskRunner)updater).Exception);
                Assert.True(updater.MustCloseApplication);

                // Under a LAN licence the version is the LAN server's.
                typeof(LicenceManager).GetProperty(nameof(LicenceManager.LicenceEngine)).SetValue(environment.LicenceManager, new ServerLicenceEngine(environment));
                // After the licence engine has been replaced by reflection, the HTTP setup is
                // applied again and a new updater is resolved, so the version is read from the LAN
                // server.
                environment.ConfigureHttp();
                updater = global::Fendezo.Klevas.FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();
                updater.Mode = ApplicationUpdaterMode.ReadServerVersion;
                updater.Run();
                Assert.Equal(new Version(9, 2, 0), updater.FendezoVersion);
            });

            // The download folder must hold update.exe with the installer's text and a cached copy
            // named after the version. Its updaterun.ini must begin with the installer path, an
            // empty line and the user option.
            var download = Path.Combine(home, "SYSTEM", "DOWNLOAD");
            Assert.Equal("installer 9.1.0", File.ReadAllText(Path.Combine(download, "update.exe")));
            Assert.True(File.Exists(Path.Combine(download, "cache", "muitine-9.1.0.exe")));
            Assert.Equal(new[] { Path.Combine(download, "update.exe"), "", "--user=\"00\"" }, File.ReadAllLines(Path.Combine(download, "updaterun.ini")).Take(3));
            // Polls up to 50 times, 100 ms apart (5 seconds), for the script's output, since the
            // script runs on its own.
            for (int i = 0; i < 50 && !File.Exists(started); i++) System.Threading.Thread.Sleep(100);
            // The script must have received the current process's id as its first argument.
            Assert.Equal(Process.GetCurrentProcess().Id.ToString(), File.ReadAllText(started).Trim());
        }

        [Fact]
        public void TheTableViewerIsDownloadedThroughTheProxyFromTheUpdateSiteAndExtracted()
        {
            var site = StartStub("UpdateSite", "updatesite.exe", sitePort);
            Directory.CreateDirectory(site);
            // A zip with a single entry, which the viewer runner is expected to extract.
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("heidisql.exe", "viewer");
                zip.Save(Path.Combine(site, "heidisql.zip"));
            }
            UiThread.Run(() =>
            {
                var environment = Connect(NewRunner("00"), "00");
                // The proxy is the update site's own address, so that process answers requests
                // sent through the proxy.
                environment.CoreModule._IT_ProxyUse.Value = true;
                environment.CoreModule._IT_ProxyAdress.Value = "http://127.0.0.1:" + sitePort;
                environment.ConfigureHttp();
                try
                {
                    var runner = new DbViewerRunner(environment, null);
                    runner.Run();
                    Assert.Null(runner.Exception);
                    Assert.Equal("viewer", File.ReadAllText(Path.Combine(environment.SystemDirectory, "app", "HeidiSql", "heidisql.exe")));
                }
                finally
                {
                    // DefaultProxy is static, so it is reset in finally to keep later tests from
                    // going through this proxy.
                    ProxyHttpClient.DefaultProxy = null;
                }
            });
        }
    }
}
