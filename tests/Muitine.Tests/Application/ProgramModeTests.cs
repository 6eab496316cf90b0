using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Mdas.Messages;
using Xunit;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// The program's own mode behind a passed licence check: the start-up update check with the
    /// update site down, and with the update site's stand-in (stubs/UpdateSite, started from its
    /// build output) serving a folder of the test's own; then every menu command.
    /// </summary>
    public class ProgramModeTests : TestDatabase
    {
        private readonly List<Timer> timers = new List<Timer>();
        private readonly int port = StandIns.FreePort();
        private Process site;

        public ProgramModeTests() : base("upd")
        {
            WriteSettings(", \"UpdatesAddress\": \"http://127.0.0.1:" + port + "\"");
        }

        public override void Dispose()
        {
            timers.ForEach(timer => timer.Dispose());
            if (site != null && !site.HasExited) site.Kill();
            base.Dispose();
        }

        /// <summary>
        /// Starts the update site's stand-in on the test's port, serving the folder, and waits
        /// until it answers.
        /// </summary>
        private void StartSite(string folder)
        {
            site = StandIns.Start("UpdateSite", "updatesite.exe", port, $"\"{folder}\"");
        }

        /// <summary>
        /// The environment of the program's own mode, user 01 connected, behind a passed check.
        /// </summary>
        private MuitineEnvironment Connect(MuitineApplicationRunner runner)
        {
            return ConnectUser(runner);
        }

        private MuitineApplicationRunner NewRunner()
        {
            return new MuitineApplicationRunner(new WinFormsFactory(), home, home) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
        }

        /// <summary>
        /// Notes the text of each exception box shown before the main window and closes it; closes
        /// the main window once it shows.
        /// </summary>
        private void CloseBoxesThenTheMainWindow(List<string> boxes)
        {
            var timer = new Timer { Interval = 200 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(item => item.Visible);
                if (form == null) return;
                if (UiSystem.MainForm != null && form == UiSystem.MainForm.NativeControl)
                {
                    timer.Stop();
                    form.Close();
                }
                else if (form.Text.EndsWith("Exception", StringComparison.Ordinal))
                {
                    boxes.Add(string.Join(" ", form.Controls.Cast<Control>().SelectMany(AllControls).OfType<Label>().Select(label => label.Text)));
                    form.Close();
                }
            };
            timer.Start();
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));
        }

        [Fact]
        public void WithTheUpdateSiteDownTheStartTellsItCannotCheckAndOpensTheMainWindow()
        {
            UiThread.Run(() =>
            {
                var runner = NewRunner();
                var environment = Connect(runner);
                var boxes = new List<string>();
                CloseBoxesThenTheMainWindow(boxes);

                runner.RunConnected(environment);

                Assert.False(runner.IsClosedWithException, runner.CloseException?.ToString());
                Assert.True(boxes.Count == 1 && boxes[0].StartsWith("UnableToCheckUpdates"), string.Join("\n", boxes));
                Assert.Null(environment.ClassificationVersion);
            });
        }

        /// <summary>
        /// A folder for the update site holding no newer program; the classification version given.
        /// </summary>
        private string SiteFolder(string dataVersion)
        {
            var folder = Directory.CreateDirectory(Path.Combine(home, "site")).FullName;
            File.WriteAllText(Path.Combine(folder, "clientupdateinfo.xml"), "<UpdateInfo><Version>0.0.0.0</Version></UpdateInfo>");
            File.WriteAllText(Path.Combine(folder, "clientdatainfo.xml"), "<UpdateInfo><Version>" + dataVersion + "</Version><FileName>klasifikatoriai.zip</FileName></UpdateInfo>");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("klasifikatoriai.txt", dataVersion);
                zip.Save(Path.Combine(folder, "klasifikatoriai.zip"));
            }
            return folder;
        }

        [Fact]
        public void ANewerClassificationOnTheUpdateSiteIsInstalledAtTheStart()
        {
            UiThread.Run(() =>
            {
                StartSite(SiteFolder("2.1"));
                var runner = NewRunner();
                var environment = Connect(runner);
                var boxes = new List<string>();
                CloseBoxesThenTheMainWindow(boxes);

                runner.RunConnected(environment);

                Assert.False(runner.IsClosedWithException, runner.CloseException?.ToString());
                Assert.Empty(boxes);
                Assert.Equal(new Version(2, 1), environment.ClassificationVersion);
                Assert.Equal(new Version(2, 1), environment.NewClassificationVersion);
                Assert.Equal("2.1", File.ReadAllText(Path.Combine(environment.SystemDirectory, "klasifikatoriai.txt")));
            });
        }

        [Fact]
        public void EveryMenuCommandOpensItsScreen()
        {
            UiThread.Run(() =>
            {
                StartSite(SiteFolder("2.1"));
                var runner = NewRunner();
                var environment = Connect(runner);
                // The PPM folder a copy there needs (unset, the copy refuses with its error box).
                environment.CustomsModule.ExportFolder.Value = Path.Combine(home, "ppm");
                // The MDAS parameters active (inactive, MdasAtstovai refuses with its error box); its
                // certificate choice is closed unchosen, so the representatives stay closed.
                var mdas = new MdasParameters();
                mdas.Initialize();
                mdas.IsActive = true;
                mdas.SaveParameters();
                var failures = new List<string>();
                var sweep = new MenuSweep(failures);
                var timer = new Timer { Interval = 200 };
                timers.Add(timer);
                timer.Tick += (sender, e) =>
                {
                    if (UiSystem.MainForm == null || !((Form)UiSystem.MainForm.NativeControl).Visible) return;
                    timer.Stop();
                    sweep.Start((Form)UiSystem.MainForm.NativeControl);
                };
                timer.Start();

                runner.RunConnected(environment);

                Assert.False(runner.IsClosedWithException, runner.CloseException?.ToString());
                Assert.True(sweep.Clicked > 50, sweep.Clicked + " commands clicked");
                Assert.True(failures.Count == 0, sweep.Clicked + " commands clicked, " + failures.Count + " failed:\n" + string.Join("\n\n", failures));
            });
        }

        [Fact]
        public void TheDokumentasTabShowsItsPanelsInOneRow()
        {
            UiThread.Run(() =>
            {
                StartSite(SiteFolder("2.1"));
                var runner = NewRunner();
                var environment = Connect(runner);
                string tab = null;
                int height = 0, ticks = 0;
                var timer = new Timer { Interval = 200 };
                timers.Add(timer);
                timer.Tick += (sender, e) =>
                {
                    if (UiSystem.MainForm == null || !((Form)UiSystem.MainForm.NativeControl).Visible || ++ticks < 3) return;
                    timer.Stop();
                    var ribbon = (Control)UiSystem.MainForm.Ribbon.NativeControl;
                    tab = ribbon.Controls.OfType<TabControl>().First().SelectedTab.Text;
                    height = ribbon.Height;
                    ((Form)UiSystem.MainForm.NativeControl).Close();
                };
                timer.Start();

                runner.RunConnected(environment);

                Assert.Equal("Dokumentas", tab);
                // The quick access row and the tab's one row of panels (its panels in three rows took about 400 px).
                Assert.True(height < 300, height + " px");
            });
        }
    }
}
