/*
 * Checks reference data (classifiers, the goods nomenclature, company records and their edit
 * forms) against a database created for each test instance. Each test runs on the UI thread and
 * calls Connect to log in as user 01, then drives entities, controllers or forms directly.
 * Classification-update tests build dBase tables in memory with Dbf, zip them under a versioned
 * folder with SiteFolder, and serve that folder over HTTP with StartSite. The constructor already
 * points the application's update address at that same port. Form tests find text boxes by their
 * text and close any editor they open from WinForms timers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.Dokumentai;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Basic.Classification.MuitinesSandeliai;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Updater;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Basic
{
    /// <summary>
    /// Reference data (Basic/) behind a passed check, on a database of the test's own; the update
    /// site's stand-in (stubs/UpdateSite) serves the classifiers.
    /// </summary>
    public class ReferenceDataTests : TestDatabase
    {
        /// <summary>
        /// Chosen once per test instance, because the constructor's settings and StartSite must
        /// agree on the same port.
        /// </summary>
        private readonly int port = StandIns.FreePort();
        /// <summary>
        /// Set only by StartSite; stays null in tests that never serve a classification.
        /// </summary>
        private Process site;

        public ReferenceDataTests() : base("ref")
        {
            WriteSettings(", \"UpdatesAddress\": \"http://127.0.0.1:" + port + "\"");
        }

        /// <summary>
        /// The served process is killed first if it is still running, so it no longer holds the
        /// port once the base class tears down the database.
        /// </summary>
        public override void Dispose()
        {
            // HasExited is checked so that Kill is not called on a process that has already ended.
            if (site != null && !site.HasExited) site.Kill();
            base.Dispose();
        }

        private MuitineEnvironment Connect()
        {
            // The factory gets the test's home folder for both paths, with no splash screen and
            // default credentials for user 01, so ConnectUser can log in without prompts.
            var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
            return ConnectUser(runner);
        }

        private void StartSite(string folder)
        {
            // The folder is wrapped in quotes so that a path containing spaces reaches the process
            // as a single argument.
            site = StandIns.Start("UpdateSite", "updatesite.exe", port, $"\"{folder}\"");
        }

        /// <summary>
        /// A dBase table of character columns, as the classifier archives hold them.
        /// </summary>
        private static byte[] Dbf(string[] columns, int[] lengths, params string[][] rows)
        {
            // Builds a dBase III table: a 32-byte header, one 32-byte descriptor per column, a
            // 0x0D terminator, then fixed-width records each led by a one-byte delete flag.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)3);
            writer.Write(new byte[] { 126, 1, 1 });
            // The record count is written as a little-endian 32-bit integer, as BinaryWriter
            // always writes integers.
            writer.Write(rows.Length);
            // Header length counts the fixed header, the descriptors and the terminator. For two
            // columns this is 32 + 64 + 1 = 97.
            writer.Write((short)(32 + 32 * columns.Length + 1));
            // Record length is the flag byte plus the column widths. For widths 2 and 30 this is 1
            // + 32 = 33.
            writer.Write((short)(1 + lengths.Sum()));
            writer.Write(new byte[17]);
            writer.Write((byte)0xCC);
            writer.Write(new byte[2]);
            // A column name longer than 11 bytes would spill into the type byte at offset 11, so
            // the names passed here must stay within that.
            for (int i = 0; i < columns.Length; i++)
            {
                var descriptor = new byte[32];
                Encoding.ASCII.GetBytes(columns[i]).CopyTo(descriptor, 0);
                // Only kursaseur is declared numeric, with 4 decimals set at offset 17. Every
                // other column is character data with no decimals.
                descriptor[11] = (byte)(columns[i] == "kursaseur" ? 'N' : 'C');
                descriptor[16] = (byte)lengths[i];
                descriptor[17] = (byte)(columns[i] == "kursaseur" ? 4 : 0);
                writer.Write(descriptor);
            }
            writer.Write((byte)0x0D);
            foreach (var row in rows)
            {
                // A space as the first byte marks the record as not deleted.
                writer.Write((byte)' ');
                // Values are encoded in code page 1257. Padding never shortens a value, so each
                // value must fit its column width or the records after it shift. The numeric
                // kursaseur is right-aligned, so "1.0850" at width 12 gets six leading spaces;
                // text is left-aligned.
                for (int i = 0; i < columns.Length; i++)
                    writer.Write(Encoding.GetEncoding(1257).GetBytes(columns[i] == "kursaseur" ? row[i].PadLeft(lengths[i]) : row[i].PadRight(lengths[i])));
            }
            // 0x1A is the dBase end-of-file marker written after the last record.
            writer.Write((byte)0x1A);
            return stream.ToArray();
        }

        /// <summary>
        /// Always writes to the same "site" folder under home. A second call in one test overwrites
        /// the info files and the archive.
        /// </summary>
        private string SiteFolder(string version, params Tuple<string, byte[]>[] tables)
        {
            var folder = Directory.CreateDirectory(Path.Combine(home, "site")).FullName;
            // The client update info carries a fixed version. Only the data info changes per test.
            File.WriteAllText(Path.Combine(folder, "clientupdateinfo.xml"), "<UpdateInfo><Version>0.0.0.0</Version></UpdateInfo>");
            // The data info gives the classification version being offered and the archive name
            // that the classification update downloads.
            File.WriteAllText(Path.Combine(folder, "clientdatainfo.xml"), "<UpdateInfo><Version>" + version + "</Version><FileName>klasifikatoriai.zip</FileName></UpdateInfo>");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // Each tuple becomes one archive entry: the name, such as salys.dbf, and the bytes
                // built by Dbf.
                foreach (var table in tables) zip.AddEntry(table.Item1, table.Item2);
                zip.Save(Path.Combine(folder, "klasifikatoriai.zip"));
            }
            return folder;
        }

        [Fact]
        public void TheClassificationUpdateReplacesTheRowsOfItsTablesAndKeepsTheVersion()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var database = environment.Database;
                database.EnsureTable(typeof(salys));
                // A row that is not in the served table; it must be gone after the update, which
                // shows the update replaces rows rather than merging them.
                database.Save(new salys { kodas = "XX", pavad = "Sena" }, true);
                // Version "3.1" is offered with two tables: salys with two rows, and valiuta with
                // a single USD row.
                StartSite(SiteFolder("3.1",
                    Tuple.Create("salys.dbf", Dbf(new[] { "kodas", "pavad" }, new[] { 2, 30 }, new[] { "LT", "Lietuva" }, new[] { "LV", "Latvija" })),
                    Tuple.Create("valiuta.dbf", Dbf(new[] { "kodas", "pavad", "kursaseur" }, new[] { 3, 30, 12 }, new[] { "USD", "JAV doleris", "1.0850" }))));

                // Run is called directly and its outcome read from Exception, so a failure shows
                // up in the first assertion and not as a thrown error.
                var runner = new ClassificationUpdatesRunner(environment);
                runner.Run();

                Assert.Null(runner.Exception);
                // Only LT and LV remain: XX was removed and the served rows were inserted. The
                // rows are sorted because the select order is not relied on.
                Assert.Equal(new[] { "LT Lietuva", "LV Latvija" }, database.Select<salys>(new Expression()).Select(row => row.kodas + " " + row.pavad).OrderBy(row => row));
                // The left-padded numeric text "1.0850" is read back as 1.085m.
                Assert.Equal(1.085m, database.Select<valiuta>(new Expression()).Single().kursaseur);
                // Both the current and the new classification version end up as 3.1 after a
                // successful update.
                Assert.Equal(new Version(3, 1), environment.ClassificationVersion);
                Assert.Equal(new Version(3, 1), environment.NewClassificationVersion);

                // The same version again: nothing is downloaded, a row added since stays.
                database.Save(new salys { kodas = "EE", pavad = "Estija" }, true);
                // The offered version still equals the stored 3.1, so no table is replaced. The
                // count of 3 is LT, LV and the EE row added in between.
                new ClassificationUpdatesRunner(environment).Run();
                Assert.Equal(3, database.Count<salys>(new Expression()));

                // A rate the user edits in the list is kept as the user's.
                var rate = OrmEntityRowCore.CreateRecordByIdentity<valiuta>(environment, "USD");
                // The rate is loaded by its key "USD" and switched to rate-edit mode before the
                // change, so Save records the edit as the user's.
                rate.IsRateEditMode = true;
                rate.kursaseur = 1.1m;
                rate.Save();
                // red_usr set to "T" is how the stored row marks the rate as the user's own.
                Assert.Equal("T", database.Select<valiuta>(new Expression()).Single().red_usr);
            });
        }
    
        [Fact]
        public void AClassifierRowIsAddedAndEditedThroughItsEditFormsControllerAndDeleted()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                // Clearing the context stops any continuation inside Save from being queued to
                // this UI thread while Wait blocks it.
                SynchronizationContext.SetSynchronizationContext(null);
                // A null identity in Insert mode gives a new, empty sandel row.
                var row = OrmEntityRowCore.CreateRecordByIdentity<sandel>(environment, null, DocumentEngineMode.Insert);
                row.kodas = "LT0001";
                row.pavad = "Sandelis";
                new ClassificationUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }.Save().Wait();

                // The row is loaded again by the code just saved, in Update mode, so the second
                // Save goes through the controller's edit path.
                var saved = OrmEntityRowCore.CreateRecordByIdentity<sandel>(environment, "LT0001", DocumentEngineMode.Update);
                saved.pavad = "Kitas";
                new ClassificationUiModelController(UiSystem.Instance.Factory, saved) { IsEditMode = true }.Save().Wait();
                // Exactly one row with the new name shows the edit updated the row rather than
                // adding a second one.
                Assert.Equal("Kitas", environment.Database.Select<sandel>(new Expression()).Single().pavad);

                saved.Delete();
                Assert.Equal(0, environment.Database.Count<sandel>(new Expression()));
            });
        }
    
        [Fact]
        public void ACompanysDocumentsAndGuaranteesAreStoredWithItUnderItsCode()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var company = OrmEntityRowCore.CreateRecordByIdentity<orgalie>(environment, null, DocumentEngineMode.Insert);
                company.kodas = "300000001";
                company.pavad1 = "UAB Testas";
                // PavReference holds N380, which comes back as the stored document's cpavad.
                var document = new orgadok { cnumer = "SF-1" };
                document.PavReference.Value = "N380";
                company.Documents.Add(document);
                company.Guarantees.Add(new orgagar { ctipas = "1", cgrn = "20LT0000001", cnumer = "G-77" });
                // This guarantee has no cnumer, which is why its expected string below ends with a
                // space.
                company.Guarantees.Add(new orgagar { ctipas = "2", cgrn = "20LT0000002" });
                company.Save();

                // Both child tables store the company's kodas, so each child row is tied to its
                // company by code.
                Assert.Equal("300000001 N380 SF-1", environment.Database.Select<orgadok>(new Expression()).Select(row => row.kodas + " " + row.cpavad + " " + row.cnumer).Single());
                Assert.Equal(new[] { "300000001 20LT0000001 G-77", "300000001 20LT0000002 " },
                    environment.Database.Select<orgagar>(new Expression()).Select(row => row.kodas + " " + row.cgrn + " " + row.cnumer).OrderBy(row => row));

                // Saved again: an edited guarantee is updated, a document taken out is deleted.
                company.Guarantees[1].cnumer = "G-78";
                // Guarantees[1] is the second guarantee added, the one ending ...002; clearing
                // Documents makes the next Save delete the stored document.
                company.Documents.Clear();
                company.Save();
                Assert.Equal(0, environment.Database.Count<orgadok>(new Expression()));
                // The number G-78 replaces the empty one on the existing row; G-77 is unchanged.
                Assert.Equal("G-77 G-78", string.Join(" ", environment.Database.Select<orgagar>(new Expression()).Select(row => row.cnumer).OrderBy(row => row)));
            });
        }
        private static void Nomenclature(MuitineEnvironment environment)
        {
            // The table is created first so the saves below have somewhere to go on a fresh
            // database.
            environment.Database.EnsureTable(typeof(pkodai8));
            foreach (var row in new[] { new pkodai8 { ident = "I", ident2 = "A", kodas = "I", pavfu = "GYVI GYVUNAI", lygis = 1 },
                new pkodai8 { ident = "01", ident2 = "A1", kodas = "01", pavfu = "Gyvi arkliai", lygis = 2 },
                new pkodai8 { ident = "01012100", ident2 = "A11", kodas = "0101 21 00", pavfu = "Grynaveisliai", lygis = 3, IsGood = true },
                new pkodai8 { ident = "01012900", ident2 = "A12", kodas = "0101 29 00", pavfu = "Kiti arkliai", lygis = 3, IsGood = true },
                new pkodai8 { ident = "II", ident2 = "B", kodas = "II", pavfu = "AUGALAI", lygis = 1 } })
                environment.Database.Save(row, true);
        }

        [Fact]
        public void TheNomenclatureGoesDownAndUpItsLevelsTellingItsListsAndFindsByNameOrCode()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                Nomenclature(environment);
                var manager = new KpnManager<pkodai8>();
                int shown = 0;
                // Counts each time the children list is refreshed, to check that every Navigate
                // call refreshes it once.
                manager.Children.ListUpdated += () => shown++;

                // Navigating to null gives the level-1 rows.
                manager.Navigate(null);
                Assert.Equal(new[] { "I", "II" }, manager.Children.Select(row => row.kodas));
                // The first call enters section I, whose only child is 01. The second enters 01,
                // whose children are the two goods.
                manager.Navigate(manager.Children[0]);
                manager.Navigate(manager.Children[0]);
                Assert.Equal(new[] { "I", "01" }, manager.HeadHierarchy.Select(row => row.kodas));
                Assert.Equal(new[] { "01012100", "01012900" }, manager.Children.Select(row => row.ident));
                // Three Navigate calls give three list updates.
                Assert.Equal(3, shown);
                // CurrentParent is chapter 01, and its parent is section I.
                Assert.Equal("I", manager.GetParent(manager.CurrentParent).kodas);

                // "Kiti" matches only by name, against the pavfu text.
                Assert.Equal("01012900", manager.Find("Kiti").Single().ident);
                // "0101" matches by code and finds both goods, listed in ident order.
                Assert.Equal(new[] { "01012100", "01012900" }, manager.Find("0101").Select(row => row.ident));
            });
        }

        [Fact]
        public void ACodePickedFromTheNomenclatureGoesIntoTheGoodsLineAndACancelledPickLeavesIt()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                Nomenclature(environment);
                // A new Bd document package. PrepareData must succeed before DataSource holds the
                // BDDocument with its first goods line.
                var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
                // Passes null to PrepareData and requires a true result.
                Assert.True(package.Documents[0].PrepareData(null));
                var bd = (BDDocument)package.Documents[0].DataSource;
                var code = bd.Goods[0].D33.D33;
                var picked = new KpnManager<pkodai8>().Find("Kiti").Single();
                bool cancel = false;
                // Stands in for the picker form: raising ChooseKpnCode8FormRequest calls this
                // handler instead of showing a window.
                bd.ChooseKpnCode8FormRequest += args =>
                {
                    // As the nomenclature's picker leaves its arguments when a row is picked or the form cancelled.
                    args.Cancel = cancel;
                    args.DataSource = cancel ? null : picked;
                };

                // A partial code together with MustShowForm makes Validate ask for the picker. The
                // handler returns the "Kiti arkliai" row.
                code.Value = "0101";
                code.MustShowForm = true;
                code.Validate();
                // The picked row's ident replaces what was typed, and the same instance is kept as
                // KpnRecord.
                Assert.Equal("01012900", code.Value);
                Assert.Same(picked, code.KpnRecord);

                // With cancel set, the handler returns Cancel and no data source.
                cancel = true;
                code.Value = "0102";
                code.MustShowForm = true;
                code.Validate();
                // After a cancelled pick, the typed "0102" is kept unchanged.
                Assert.Equal("0102", code.Value);
            });
        }

        [Fact]
        public void AGoodsCatalogueRowKeepsItsCodeAndDescription()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                // Cleared for the same reason as in the other controller tests: Save().Wait() must
                // not block continuations that need this thread.
                SynchronizationContext.SetSynchronizationContext(null);
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgaprk>(environment, null, DocumentEngineMode.Insert);
                row.kodas = "0101290000";
                row.FullDescription = "Arkliai sportui";
                new PrekUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }.Save().Wait();

                Assert.Equal("0101290000 Arkliai sportui", environment.Database.Select<orgaprk>(new Expression()).Select(item => item.kodas + " " + item.FullDescription).Single());
            });
        }

        [Fact]
        public void ACompanysCodeEditedInItsFormIsSavedOverItsRow()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                SynchronizationContext.SetSynchronizationContext(null);
                environment.Database.Save(new orgalie { kodas = "111", pavad1 = "Sena" }, true);
                // Loaded by its old code "111". Changing kodas below changes the key itself.
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgalie>(environment, "111", DocumentEngineMode.Update);
                row.kodas = "222";
                row.pavad1 = "Nauja";
                new ClassificationUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }.Save().Wait();
                // A single row with code 222 shows the save replaced the old row's key and did not
                // add a second company.
                Assert.Equal("222 Nauja", environment.Database.Select<orgalie>(new Expression()).Select(item => item.kodas + " " + item.pavad1).Single());
            });
        }

        [Fact]
        public void TheParametersWindowOpensAtTheSizeOfItsLargestPage()
        {
            UiThread.Run(() =>
            {
                Connect();
                var model = new global::Fendezo.Muitine.Core.Parameters.ParametersFormUiModelListWithPreviewForm();
                model.Initialize(UiSystem.Instance.Factory);
                var form = model.GetControl() as global::Fendezo.Klevas.Core.Controls.IUiForm;
                form.UiShow();
                // Pumps messages once so the form is created and laid out before its size is read.
                System.Windows.Forms.Application.DoEvents();
                // The finally block closes the window even when an assertion fails, so later tests
                // do not start with it open.
                try
                {
                    var size = ((System.Windows.Forms.Form)form.NativeControl).Size;
                    Assert.True(size.Width > 600 && size.Height > 400, size.ToString());
                    // No page is active when the window first opens.
                    Assert.Null(((global::Fendezo.Klevas.Core.Parameters.ParametersUiModelListWithPreviewDescriptor)model.Descriptor).ActivePage);
                }
                finally
                {
                    form.UiClose();
                }
            });
        }

        /// <summary>
        /// Depth-first search that returns the first text box whose Text matches exactly, checking
        /// the parent before its children. It returns null when none matches; labels with the same
        /// text are skipped.
        /// </summary>
        private static System.Windows.Forms.Control FindByText(System.Windows.Forms.Control parent, string text)
        {
            if (parent.Text == text && parent is System.Windows.Forms.TextBoxBase) return parent;
            // The recursion stops at the first non-null result, so a later match in another branch
            // is never returned.
            return parent.Controls.Cast<System.Windows.Forms.Control>().Select(child => FindByText(child, text)).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void TheCompanysAddressLineInItsFormOpensTheAddressEditorOnItsStreet()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgalie>(environment, null, DocumentEngineMode.Insert);
                row.adres1 = "Gedimino pr. 1, Vilnius";
                row.gatve = "Gedimino pr. 1";
                var form = new ClassificationEditForm(args => new OrgalieEditUiModelDescriptor(args));
                form.Initialize(new OrgaUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }, false);
                var uiWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)form.GetControl();
                var window = (System.Windows.Forms.Form)uiWindow.NativeControl;
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Control street = null;
                var fits = false;
                // Focus below does not return until the editor is closed. So the check has to run
                // from a timer, whose tick fires inside the editor's message loop.
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // The editor is taken to be the last open form. If that is the edit window
                    // itself, no editor opened and street stays null.
                    var editor = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    // The street box is identified by its text, which is the gatve value set on
                    // the row.
                    street = editor == window ? null : FindByText(editor, "Gedimino pr. 1");
                    // The editor opens wide enough to show its boxes (it opened at 110x133, blank).
                    fits = street != null && editor.ClientRectangle.Contains(editor.RectangleToClient(street.RectangleToScreen(street.ClientRectangle)));
                    ((global::Fendezo.Klevas.Core.Controls.IUiForm)global::Fendezo.Muitine.Core.View.WinFormsWrappers.Get(editor)).UiClose();
                };
                // Started before Focus so the tick is already pending when the editor's loop
                // begins; it stops itself on its first tick.
                timer.Start();
                // Focusing the address line is what opens the address editor.
                FindByText(window, "Gedimino pr. 1, Vilnius").Focus();
                // By this point the tick has already run and closed the editor, so disposing the
                // timer only releases it.
                timer.Dispose();
                uiWindow.UiClose();
                Assert.NotNull(street);
                Assert.True(fits);
            });
        }

        [Fact]
        public void OneClickOnTheCompanysAddressLineOpensTheAddressEditorOnce()
        {
            UiThread.Run(() =>
            {
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgalie>(Connect(), null, DocumentEngineMode.Insert);
                row.adres1 = "Gedimino pr. 1, Vilnius";
                var form = new ClassificationEditForm(args => new OrgalieEditUiModelDescriptor(args));
                form.Initialize(new OrgaUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }, false);
                var uiWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)form.GetControl();
                var window = (System.Windows.Forms.Form)uiWindow.NativeControl;
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                var line = FindByText(window, "Gedimino pr. 1, Vilnius");
                var editors = 0;
                // Unlike the previous test, this timer is never stopped. Every tick within the
                // pumping second counts and closes any other form, so a second editor would raise
                // the count to 2.
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    // Ticks while only the edit window is open return without counting.
                    var editor = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    if (editor == window) return;
                    editors++;
                    ((global::Fendezo.Klevas.Core.Controls.IUiForm)global::Fendezo.Muitine.Core.View.WinFormsWrappers.Get(editor)).UiClose();
                };
                // The timer must be running before the click, because the editor may open, and its
                // loop run, during the WndProc call.
                timer.Start();
                // A left click on the line as Mono's X11 driver hands it on: the pointer over it with its
                // button down, then the line's WM_LBUTTONDOWN.
                System.Windows.Forms.Cursor.Position = line.PointToScreen(new System.Drawing.Point(5, 5));
                // Reads the X11 driver's private static MouseState field, so the text box sees the
                // left button as held. The test needs that driver type to be present, because
                // GetType returns null without it.
                var buttons = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                buttons.SetValue(null, System.Windows.Forms.MouseButtons.Left);
                // 0x201 is WM_LBUTTONDOWN, and wParam 1 marks the left button. lParam packs y into
                // the high word and x into the low one: (5 << 16 | 5) = 327685, which is point (5,
                // 5) as set for the cursor.
                typeof(System.Windows.Forms.TextBox).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(line, new object[] { System.Windows.Forms.Message.Create(line.Handle, 0x201, (IntPtr)1, (IntPtr)(5 << 16 | 5)) });
                // The button state is reset at once, so later messages are not read as a held
                // button.
                buttons.SetValue(null, System.Windows.Forms.MouseButtons.None);
                // One second of pumping lets any late second editor open and be counted before the
                // assertion.
                for (var until = DateTime.Now.AddSeconds(1); DateTime.Now < until; Thread.Sleep(50))
                    System.Windows.Forms.Application.DoEvents();
                timer.Dispose();
                uiWindow.UiClose();
                // Exactly one editor is expected: the button state set before the click and the
                // button-down message together must not open it twice.
                Assert.Equal(1, editors);
            });
        }

        [Fact]
        public void TheNomenclatureComesWithTheClassificationAndIsFoundByItsCode()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var columns = new[] { "ident", "ident2", "kodas", "pavfu" };
                // Version 3.2 serves only pkodai8. The header is 32 + 4 × 32 + 1 = 161 bytes and
                // each record is 1 + 92 = 93 bytes.
                StartSite(SiteFolder("3.2", Tuple.Create("pkodai8.dbf", Dbf(columns, new[] { 10, 10, 12, 60 },
                    new[] { "8471", "P11", "8471", "Automatiniai duomenu apdorojimo irenginiai" }, new[] { "84713000", "P111", "8471 30 00", "Nesiojamosios masinos" }))));

                new ClassificationUpdatesRunner(environment).Run();

                // Find by code returns both the heading row and the goods row whose ident starts
                // with 8471.
                Assert.Equal(new[] { "8471", "84713000" }, new KpnManager<pkodai8>().Find("8471").Select(row => row.ident));
            });
        }

        [Fact]
        public void ADeclarantsRepresentativeIsKeptAndShownAgain()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgadek>(environment, null, DocumentEngineMode.Insert);
                row.kodas = "300000001";
                // As the form's boxes leave them (by their names), the user code as its picker does.
                row.GetType().GetProperty("liudn")?.SetValue(row, "LP-1234");
                row.GetType().GetProperty("atstopar")?.SetValue(row, "Vadybininkas");
                row.GetType().GetProperty("attel")?.SetValue(row, "+37060000001");
                row.GetType().GetProperty("atemail")?.SetValue(row, "deklarantas@imone.lt");
                row.Company.UserCode.Value = "01";
                // Saved with kodas 300000001, the key it is loaded by below.
                row.Save();

                // A fresh load by key, so the form shows stored values rather than the instance
                // set up above.
                var saved = OrmEntityRowCore.CreateRecordByIdentity<orgadek>(environment, "300000001", DocumentEngineMode.Update);
                var form = new ClassificationEditForm(args => new OrgadekEditUiModelDescriptor(args));
                form.Initialize(new OrgaUiModelController(UiSystem.Instance.Factory, saved) { IsEditMode = true }, false);
                var window = (global::Fendezo.Klevas.Core.Controls.IUiForm)form.GetControl();
                window.UiShow();
                // One second of pumping gives the form time to fill its boxes, including the user
                // code picker.
                for (var until = DateTime.Now.AddSeconds(1); DateTime.Now < until; Thread.Sleep(20))
                    System.Windows.Forms.Application.DoEvents();
                // Collects every expected text that no text box shows, so a failure lists exactly
                // which fields were lost.
                var missing = new[] { "LP-1234", "Vadybininkas", "+37060000001", "deklarantas@imone.lt", "01" }.Where(text => FindByText((System.Windows.Forms.Control)window.NativeControl, text) == null).ToList();
                window.UiClose();
                Assert.Empty(missing);
            });
        }

        [Fact]
        public void AnUnknownUserCodeInADeclarantsFormOpensTheListOfUsers()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var controller = new OrgaUiModelController(UiSystem.Instance.Factory, OrmEntityRowCore.CreateRecordByIdentity<orgadek>(environment, null, DocumentEngineMode.Insert)) { IsEditMode = true };
                var form = new ClassificationEditForm(args => new OrgadekEditUiModelDescriptor(args));
                form.Initialize(controller, false);
                var uiWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)form.GetControl();
                var window = (System.Windows.Forms.Form)uiWindow.NativeControl;
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                // The first TextBox inside the user-code picker's native control is where the code
                // is typed.
                var input = All((System.Windows.Forms.Control)controller.MuitVartPicker.Control.NativeControl).OfType<System.Windows.Forms.TextBox>().First();
                var shown = new System.Collections.Generic.List<string>();
                // Each tick looks at every visible modal form other than the edit window and
                // records the text of all its grid cells.
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    // Each form opened over the declarant's is closed once its list has rows (a message box at once).
                    foreach (var opened in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(item => item != window && item.Visible && item.Modal).ToArray())
                    {
                        // The grid's rows are gathered first, so rows of a list still loading
                        // count as none and the form is left open until a later tick.
                        var rows = All(opened).OfType<System.Windows.Forms.DataGridView>().SelectMany(grid => grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>()).ToList();
                        shown.AddRange(rows.SelectMany(row => row.Cells.Cast<System.Windows.Forms.DataGridViewCell>()).Select(cell => Convert.ToString(cell.Value)));
                        // A form with no grid at all is closed at once; one with a grid is closed
                        // only after its rows arrive.
                        if (rows.Count > 0 || !All(opened).OfType<System.Windows.Forms.DataGridView>().Any())
                            opened.Close();
                    }
                };
                timer.Start();
                input.Focus();
                // "99" is entered as the user code.
                input.Text = "99";
                // Moving focus to the next control is what makes the picker check the entered
                // code.
                window.SelectNextControl(input, true, true, true, true);
                // Two seconds of pumping let the check run, the list open and fill, and the timer
                // close it.
                for (var until = DateTime.Now.AddSeconds(2); DateTime.Now < until; Thread.Sleep(20))
                    System.Windows.Forms.Application.DoEvents();
                timer.Dispose();
                uiWindow.UiClose();
                // Cell values are trimmed before comparing, because stored text may carry padding.
                Assert.Contains("Test 01", shown.Select(text => text.Trim()));
            });
        }

        [Fact]
        public void AClassifierListOffersNaujasAndAnotherTablesEditFormLeavesItsSizeAlone()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var list = new ClassificationListUiModelForm<postaio>(args => new PostaioEditUiModelDescriptor(args));
                list.Initialize(UiSystem.Instance.Factory);
                var listWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)list.GetControl();
                listWindow.UiShow();
                System.Windows.Forms.Application.DoEvents();
                // Gathers the text of every tool strip item anywhere in the list window.
                var commands = All((System.Windows.Forms.Control)listWindow.NativeControl).OfType<System.Windows.Forms.ToolStrip>().SelectMany(strip => strip.Items.Cast<System.Windows.Forms.ToolStripItem>()).Select(item => item.Text).ToList();
                listWindow.UiClose();
                Assert.Contains("Naujas", commands);

                // A customs office's small form, closed; then a declarant's shows its address line.
                var office = new ClassificationEditForm(args => new PostaioEditUiModelDescriptor(args));
                // An empty customs office row in insert mode. Its form is shown and closed before
                // the declarant's form opens.
                office.Initialize(new ClassificationUiModelController(UiSystem.Instance.Factory, OrmEntityRowCore.CreateRecordByIdentity<postaio>(environment, null, DocumentEngineMode.Insert)) { IsEditMode = true }, false);
                var officeWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)office.GetControl();
                ((System.Windows.Forms.Form)officeWindow.NativeControl).Show();
                System.Windows.Forms.Application.DoEvents();
                officeWindow.UiClose();
                var row = OrmEntityRowCore.CreateRecordByIdentity<orgadek>(environment, null, DocumentEngineMode.Insert);
                row.adres1 = "Gedimino pr. 1, Vilnius";
                var declarant = new ClassificationEditForm(args => new OrgadekEditUiModelDescriptor(args));
                declarant.Initialize(new OrgaUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }, false);
                var uiWindow = (global::Fendezo.Klevas.Core.Controls.IUiForm)declarant.GetControl();
                var window = (System.Windows.Forms.Form)uiWindow.NativeControl;
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                // The address box is found by the adres1 text set on the row.
                var line = FindByText(window, "Gedimino pr. 1, Vilnius");
                // The box's screen rectangle, mapped into the window's client coordinates, must
                // lie inside the client area. The window's client size is given as the failure
                // message.
                var shows = window.ClientRectangle.Contains(window.RectangleToClient(line.RectangleToScreen(line.ClientRectangle)));
                uiWindow.UiClose();
                Assert.True(shows, window.ClientSize.ToString());
            });
        }

        /// <summary>
        /// Lazy preorder walk of a control and all its descendants, used to find grids, tool strips
        /// and text boxes at any depth.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control parent)
        {
            return new[] { parent }.Concat(parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(All));
        }
    }
}
