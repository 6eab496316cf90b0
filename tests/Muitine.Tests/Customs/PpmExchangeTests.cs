using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.Support;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Customs.PPMExchange;
using Fendezo.Muitine.Customs.PPMExport;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.Cmr;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Customs
{
    /// <summary>
    /// The PPM exchange folder, the archive's copy to it and the BD mailed to support (jobs 28 and
    /// 29), behind a passed licence check, on a database of the test's own.
    /// </summary>
    public class PpmExchangeTests : TestDatabase
    {
        /// <summary>
        /// Set by the constructor to the absolute path of "pmf" under home, which is also the
        /// module's ExportFolder, so tests can count the files an exporter leaves there.
        /// </summary>
        private string folder;
        private readonly int mailPort = StandIns.FreePort();
        private readonly List<Process> stubs = new List<Process>();

        public PpmExchangeTests() : base("ppm")
        {
            // Settings, connection and folder setup run on the UI thread, before any test body.
            UiThread.Run(() =>
            {
                // The fragment starts with a comma and adds key-value pairs to the settings text,
                // sending support mail to the loopback address on mailPort.
                WriteSettings(", \"SupportMailServer\": \"127.0.0.1\", \"SupportMailPort\": " + mailPort + ", \"SupportMailAddress\": \"support@localhost\"");
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                var environment = ConnectUser(runner);
                folder = Directory.CreateDirectory(Path.Combine(home, "pmf")).FullName;
                // Everything the engine and exporters write below goes to this folder.
                environment.CustomsModule.ExportFolder.Value = folder;
            });
        }

        public override void Dispose()
        {
            // Only processes that have not exited are killed, then the base class disposes the
            // database.
            stubs.Where(stub => !stub.HasExited).ToList().ForEach(stub => stub.Kill());
            base.Dispose();
        }

        /// <summary>
        /// Starts a stand-in of stubs/ from its build output on the port with a folder of its own.
        /// </summary>
        private string StartStub(string project, string program, int port)
        {
            var folder = Path.Combine(home, project);
            stubs.Add(StandIns.Start(project, program, port, $"\"{folder}\""));
            return folder;
        }

        private static BDDocument Open(MuitineDocumentEditArgs args)
        {
            // Opens the arguments as a package and prepares its first document with no extra
            // arguments; a failed preparation fails the test. Used for new BDs and for the edit
            // and clone arguments of a listed file.
            var package = new PackageManager(args);
            Assert.True(package.Documents[0].PrepareData(null));
            return (BDDocument)package.Documents[0].DataSource;
        }

        private static BDDocument NewBd(string remark)
        {
            // A new BD with one goods line whose value and code are the values later tests look
            // for after round trips.
            var bd = Open(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
            bd.Header.Pastab.Value = remark;
            bd.Goods[0].D35.Value = 12.5m;
            bd.Goods[0].D33.D33.Value = "84713000";
            return bd;
        }

        private static PPMExchangeEngine Run(PPMExchangeMode mode, Action<PPMExchangeEngine> set = null)
        {
            // The mode is set before the optional callback, so a callback can add the document,
            // current entry, list or target path the mode needs.
            var engine = new PPMExchangeEngine { Mode = mode };
            set?.Invoke(engine);
            engine.Run();
            // A failure inside the engine is kept in Exception rather than thrown, so it is
            // asserted here; the engine is returned so callers can read CurrentList or
            // ExportFolder.
            Assert.Null(engine.Exception);
            return engine;
        }

        [Fact]
        public void AnExportRunOfAPpmTabTakesAnExporterOfItsOwnAndTheTabKeepsCheckingInItsMode()
        {
            UiThread.Run(() =>
            {
                // A controller with exactly one exporter, so it should build exactly one tab.
                var controller = new TabbedPPMsUiModelController(global::Fendezo.Klevas.Core.Application.UiSystem.Instance.Factory, new FolderDataSource(), new List<PPMExporter> { new BdPPMExporter() });
                Assert.NotNull(controller.PageFrame);
                // The private descriptors dictionary is read by reflection because the tabs are
                // not exposed; Single below asserts there is only one.
                var tabs = (System.Collections.IDictionary)typeof(TabbedPPMsUiModelController).GetField("descriptors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller);
                var source = (PpmDataSource)tabs.Values.Cast<PPMUiModelDescriptor>().Single().Controller.OrmDataRow;
                // As the tab's export button asks for one.
                var run = source.GetNewPPMExporter(new List<MuitineDocumentHead>(), PPMExporterMode.ExportToPpm);
                // The exporter handed out for the export run must be a new instance, not the tab's
                // own one.
                Assert.IsType<BdPPMExporter>(run);
                Assert.NotSame(source.Exporter, run);
                // The tab's own exporter stays in Check mode after another exporter is handed out.
                Assert.Equal(PPMExporterMode.Check, source.Exporter.Mode);
            });
        }

        [Fact]
        public void BdCopiedToTheFolderIsListedOpenedClonedAndMovedToTheArchive()
        {
            var bd = NewBd("Per PPM");
            bd.Header.D02.Title1.Value = "UAB Siuntejas";
            Run(PPMExchangeMode.Write, engine => engine.Document = bd);

            // Assert.Single also proves the Write above left exactly one file in the folder.
            var info = (PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList);
            Assert.Equal(MuitineDocumentType.BD, info.DocumentKind);
            Assert.Equal("UAB Siuntejas", info.DocumentExporter);
            var opened = Open(info.GetEditArgs());
            Assert.Equal("Per PPM", opened.Header.Pastab.Value);
            Assert.Equal("84713000", Assert.Single(opened.Goods).D33.D33.Value);
            var clone = Open(info.GetCloneArgs());
            Assert.True(clone.IsNew);
            Assert.Equal(12.5m, clone.Goods[0].D35.Value);
            // Converted as the list offers: to an MDAS XML message, to JSON and to .dbf tables.
            var xml = Path.Combine(home, "bd.xml");
            // For MDAS XML the ExportFolder is the target file path itself; the JSON and DBF runs
            // are given a folder and then report the file they wrote through ExportFolder.
            Run(PPMExchangeMode.ZoneDocumentExportMdasXml, engine => { engine.Current = info; engine.ExportFolder = xml; });
            Assert.Contains("Per PPM", File.ReadAllText(xml));
            Assert.Contains("84713000", File.ReadAllText(Run(PPMExchangeMode.ZonePpmJsonExport, engine => { engine.Current = info; engine.ExportFolder = home; }).ExportFolder));
            var dbf = Run(PPMExchangeMode.ZonePpmDbfExport, engine => { engine.Current = info; engine.ExportFolder = home; }).ExportFolder;
            Assert.Contains("Per PPM", new OldMuitineDbfTable(dbf).ReadRecords().Single().Values);
            // The goods table sits beside the header table: for a path ".../x.dbf" the extension
            // is dropped to ".../x" and "_goods.dbf" is added, giving ".../x_goods.dbf".
            var good = new OldMuitineDbfTable(Path.ChangeExtension(dbf, null) + "_goods.dbf").ReadRecords().Single().Values;
            Assert.Contains("84713000", good);
            Assert.Contains(12.5m, good);

            // Moving to the archive deletes the file, so the reload below is empty and the BD's
            // remark is found in the one arch_01 row.
            Run(PPMExchangeMode.ZoneDeleteToArchive, engine => engine.CurrentList = new[] { info });
            Assert.False(File.Exists(info.FullFileName));
            Assert.Empty(Run(PPMExchangeMode.DocumentReload).CurrentList);
            Assert.Equal("Per PPM", Assert.Single(MuitineApplication.Environment.Database.Select<arch_01>(null)).pastab);
        }

        [Fact]
        public void ArchivedBdCopiedToTheFolderReadsBackUnderItsNumber()
        {
            var bd = NewBd("Is archyvo");
            // Archiving assigns the number in D07 that the copy below looks up.
            bd.ToArchive();
            var number = bd.Header.D07.D07.Value;

            // The copy takes the document kind and the archive numbers to copy, not a document
            // object.
            Run(PPMExchangeMode.CopyFromMdfToPmfFolder, engine => { engine.DocumentKind = MuitineDocumentType.BD; engine.Identities = new List<string> { number }; });
            var info = (PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList);
            Assert.Equal(number, info.DocumentReference);
            // Saved from the file, it is the archived one again, not a second.
            Run(PPMExchangeMode.ZoneDocumentSaveToArchive, engine => engine.CurrentList = new[] { info });
            Assert.Equal("Is archyvo", Assert.Single(MuitineApplication.Environment.Database.Select<arch_01>(null)).pastab);
            Assert.True(File.Exists(info.FullFileName));
        }

        [Fact]
        public void BdMailedToSupportCarriesItsPpmFile()
        {
            var mail = StartStub("MailServer", "mailserver.exe", mailPort);

            var bd = NewBd("Pagalbai");
            // The PPM form is prepared and saved to the temporary location before the message is
            // filled from it.
            bd.PreparePpmFormat();
            bd.PpmFormat.Save(PPMDocumentLocation.Temp, null, false);
            var message = new SupportMailMessage { UserMail = "tester@example.lt" };
            message.FillFromActiveBd(bd.PpmFormat);
            message.Send();

            var sent = File.ReadAllText(Directory.GetFiles(mail, "*.eml").Single());
            // The envelope recipient comes from SupportMailAddress in the settings, and the
            // message text must mention a .pmf attachment.
            Assert.Contains("X-Envelope-To: support@localhost", sent);
            Assert.Contains(".pmf", sent);
        }

        [Fact]
        public void BdExporterCopiesToTheFolderSavesToTheArchiveAndDeletesOnlyWhenConfirmed()
        {
            var bd = NewBd("Eksportuotojas");
            bd.ToArchive();
            var number = bd.Header.D07.D07.Value;
            var eur1 = MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.Eur1Declaration);
            Assert.True(eur1.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Eur1Declaration, Mode = DocumentEngineMode.New }, true));
            // EUR1 is exported from the document object, the BD below by its archive number,
            // giving two files in the folder.
            new Eur1PPMExporter { Mode = PPMExporterMode.ExportToPpm, HeadDocument = { eur1 } }.Run();
            new BdPPMExporter { Mode = PPMExporterMode.ExportToPpm, Identities = new List<string> { number } }.Run();
            Assert.Equal(2, Directory.GetFiles(folder).Length);

            // With the archive row deleted, the import can only restore it from the folder's file.
            MuitineApplication.Environment.Database.Delete(Assert.Single(MuitineApplication.Environment.Database.Select<arch_01>(null)));
            new BdPPMExporter { Mode = PPMExporterMode.ImportFromPpm }.Run();
            Assert.Equal("Eksportuotojas", Assert.Single(MuitineApplication.Environment.Database.Select<arch_01>(null)).pastab);

            var delete = new BdPPMExporter { Mode = PPMExporterMode.DeleteFromPpm, Identities = new List<string> { number } };
            // Cancelling the confirmation must leave both files in place.
            delete.ShowConfirmRequest += (text, args) => args.Cancel = true;
            delete.Run();
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            // A fresh exporter without the cancelling handler does delete, leaving only the EUR1
            // file, named with the "Eur1" prefix.
            delete = new BdPPMExporter { Mode = PPMExporterMode.DeleteFromPpm, Identities = new List<string> { number } };
            delete.Run();
            Assert.StartsWith("Eur1", Path.GetFileName(Assert.Single(Directory.GetFiles(folder))));
        }

        [Fact]
        public void ImportBdSentToLamantinasIsAnsweredFromWhatTheServerGot()
        {
            var port = StandIns.FreePort();
            var folder = StartStub("LamantinasServer", "lamantinasserver.exe", port);
            MuitineApplication.Environment.CustomsModule.LamantinasAddress.Value = "http://127.0.0.1:" + port + "/";
            var bd = NewBd("Lamantinui");
            bd.ToArchive();
            // D001 decides BdKind: "IM" gives Import, which this send needs.
            bd.Header.D001.Value = "IM";
            Assert.Equal(CustomsDocumentKind.Import, bd.BdKind);

            var client = new LamantinasClient(MuitineApplication.Environment) { BD = bd, Send = true };
            client.Run();

            Assert.Null(client.Exception);
            Assert.Equal("Received 1: declaration " + bd.Header.D07.D07.Value + ", type IM, goods 1", client.Answer);
            Assert.Contains("Lamantinui", File.ReadAllText(Path.Combine(folder, "1.pmf")));
            // Only import and transit declarations go to the server.
            bd.Header.D001.Value = "TR";
            Assert.Equal(CustomsDocumentKind.Transit, bd.BdKind);
            // "EK" is checked only to be something other than Import.
            bd.Header.D001.Value = "EK";
            Assert.NotEqual(CustomsDocumentKind.Import, bd.BdKind);
        }
    
        /// <summary>
        /// Each other document kind is written to the folder whole and read back from its file
        /// with every text typed; moved to the archive, it leaves the folder.
        /// </summary>
        [Theory]
        [InlineData(MuitineDocumentType.Cmr)]
        [InlineData(MuitineDocumentType.Tir)]
        [InlineData(MuitineDocumentType.Eur1Declaration)]
        [InlineData(MuitineDocumentType.Atr)]
        [InlineData(MuitineDocumentType.Air)]
        [InlineData(MuitineDocumentType.Smgs)]
        [InlineData(MuitineDocumentType.H6)]
        [InlineData(MuitineDocumentType.H7)]
        public void OtherDocumentRoundTripsThroughTheFolder(MuitineDocumentType kind)
        {
            var document = MuitineDocumentHead.GetEmptyDocumentByType(kind);
            Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = kind, Mode = DocumentEngineMode.New }, true));
            // Only the string items left empty by the new document are filled, so a difference
            // after the round trip can only come from the folder file.
            var texts = DocumentRowMapper.GetColumns(document).Where(pair => pair.Value.ValueObject == null && pair.Value is DocumentItem<string>).ToList();
            foreach (var pair in texts)
                pair.Value.ValueObject = pair.Key.Length > 12 ? pair.Key.Substring(0, 12) : pair.Key;
            Run(PPMExchangeMode.Write, engine => engine.Document = document);

            var info = (PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList);
            // Kinds are compared by their CLR type, not by their values.
            Assert.Equal(kind.GetClrType(), info.DocumentKind.GetClrType());
            var opened = MuitineDocumentHead.GetEmptyDocumentByType(info.DocumentType);
            Assert.True(opened.PrepareData(info.GetEditArgs(), true));
            var values = DocumentRowMapper.GetColumns(opened).ToDictionary(pair => pair.Key, pair => pair.Value.ValueObject);
            // Lists the keys whose value did not come back; an empty list means every filled text
            // round-tripped.
            Assert.Empty(texts.Where(pair => !Equals(values[pair.Key], pair.Value.ValueObject)).Select(pair => pair.Key));
            Run(PPMExchangeMode.ZoneDeleteToArchive, engine => engine.CurrentList = new[] { info });
            Assert.Empty(Run(PPMExchangeMode.DocumentReload).CurrentList);
        }

        /// <summary>
        /// A transport document cloned from its file is a new one with the file's values and blank.
        /// </summary>
        [Fact]
        public void TransportDocumentClonedFromItsFileTakesItsValuesAndBlank()
        {
            var cmr = new CmrDocument();
            cmr.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Cmr, Mode = DocumentEngineMode.New }, true);
            cmr.Header.Cmr_Nr.Value = "CMR-7";
            // Both the number and the CMR type are set so the clone can be checked for both.
            cmr.Header.CmrType = CmrDocumentType._1;
            Run(PPMExchangeMode.Write, engine => engine.Document = cmr);

            var clone = new CmrDocument();
            Assert.True(clone.PrepareData(((PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList)).GetCloneArgs(), true));
            Assert.True(clone.IsNew);
            Assert.Equal("CMR-7", clone.Header.Cmr_Nr.Value);
            Assert.Equal(CmrDocumentType._1, clone.Header.CmrType);
        }

        /// <summary>
        /// A transport document saved to its archive, then copied to the folder, is listed under
        /// its archive number.
        /// </summary>
        [Fact]
        public void SavedTransportDocumentIsListedUnderItsArchiveNumber()
        {
            var tir = new global::Fendezo.Muitine.Customs.Tir.TirDocument();
            tir.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Tir, Mode = DocumentEngineMode.New }, true);
            // Archiving before the write gives the document the Tir_id it is then listed under.
            tir.ToArchive();
            Run(PPMExchangeMode.Write, engine => engine.Document = tir);
            Assert.Equal(tir.Header.Tir_id.Value.ToString(), ((PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList)).DocumentReference);
        }

        /// <summary>
        /// A document copied to the folder before it was ever saved is saved first and listed under
        /// the number its archive keeps it by; copied again, its file is replaced.
        /// </summary>
        [Fact]
        public void NewDocumentCopiedToTheFolderIsListedUnderTheNumberItIsSavedUnder()
        {
            var tir = new global::Fendezo.Muitine.Customs.Tir.TirDocument();
            tir.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Tir, Mode = DocumentEngineMode.New }, true);
            // Written twice before any save: the first write saves it, and the second must replace
            // its file, so one file and one archive row remain.
            Run(PPMExchangeMode.Write, engine => engine.Document = tir);
            Run(PPMExchangeMode.Write, engine => engine.Document = tir);

            var info = (PpmDocumentInfo)Assert.Single(Run(PPMExchangeMode.DocumentReload).CurrentList);
            var row = Assert.Single(MuitineApplication.Environment.Database.Select<global::Fendezo.Muitine.Customs.Tir.tir_arc1>(null));
            // The listed reference is the TIR_ID of the single archive row.
            Assert.Equal(row.TIR_ID.ToString(), info.DocumentReference);
        }

        /// <summary>
        /// Runs the program on a new CMR, clicks the commands in turn (a box shown is noted by its
        /// title and closed) and gives the titles, then the CMR window's caption.
        /// </summary>
        private List<string> CopyNewCmr(string exportFolder, params string[] commands)
        {
            var shown = new List<string>();
            string caption = null;
            UiThread.Run(() =>
            {
                // The splash screen is off so the first visible form is the main window the timer
                // drives.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                var environment = (MuitineEnvironment)runner.Prepare();
                Assert.True(environment.ConnectUser());
                PassedLicence.Leave(environment);
                environment.CustomsModule.ExportFolder.Value = exportFolder;
                // The first step opens a new CMR, and the empty step gives its window a tick to
                // appear before the given commands are clicked.
                var steps = new Queue<Action>(new Action[] { () => Ribbon.Click("Tuscias", "NaujasCMRVazt"), () => { } }
                    .Concat(commands.Select(command => (Action)(() => Ribbon.Click(command)))));
                // One tick per second; each tick does one thing: closes a box, waits, runs a step,
                // or finishes.
                var timer = new System.Windows.Forms.Timer { Interval = 1000 };
                timer.Tick += (sender, e) =>
                {
                    var forms = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Where(form => form.Visible).ToList();
                    // Boxes are told apart only by these titles; the last one found is closed
                    // first.
                    var box = forms.LastOrDefault(form => form.Text == "MSG_DEMESIO" || form.Text == "Information" || form.Text.EndsWith("Exception", StringComparison.Ordinal));
                    if (box != null)
                    {
                        shown.Add(box.Text);
                        box.Close();
                    }
                    else if (global::Fendezo.Klevas.Core.Application.UiSystem.MainForm == null || forms.Any(form => form.Modal))
                        return;
                    else if (steps.Count > 0)
                        // Posted, so the timer ticks on over the boxes the command shows.
                        ((System.Windows.Forms.Control)global::Fendezo.Klevas.Core.Application.UiSystem.MainForm.NativeControl).BeginInvoke(steps.Dequeue());
                    else
                    {
                        // The timer goes on, for the boxes closing the program may show.
                        var main = (System.Windows.Forms.Form)global::Fendezo.Klevas.Core.Application.UiSystem.MainForm.NativeControl;
                        // Done once: later ticks only close the main form again or handle boxes
                        // shown on closing.
                        if (caption == null)
                        {
                            shown.Add(caption = main.ActiveMdiChild?.Text ?? "");
                            // Then the caption box of the package strip above the document's form.
                            var controls = new List<System.Windows.Forms.Control> { main };
                            // The list grows while it is walked, so each control's children are
                            // appended and later visited, covering the whole control tree
                            // breadth-first.
                            for (var i = 0; i < controls.Count; i++)
                                controls.AddRange(controls[i].Controls.Cast<System.Windows.Forms.Control>());
                            shown.Add(controls.OfType<System.Windows.Forms.TextBox>().FirstOrDefault(text => text.Text.StartsWith("CMR - "))?.Text);
                        }
                        main.Close();
                    }
                };
                timer.Start();
                // Blocks until the main form is closed, after which the timer is disposed.
                runner.RunConnected(environment);
                timer.Dispose();
            });
            // A null caption means the run ended before every step was done.
            Assert.NotNull(caption);
            return shown;
        }

        [Fact]
        public void ACopyToAFolderThatCannotBeMadeShowsItsError()
        {
            var shown = CopyNewCmr("/proc/x", "KopijuotiIPPM");
            // The copy's failure must surface as the first box, one whose title ends in
            // "Exception".
            Assert.EndsWith("Exception", shown[0]);
        }

        [Theory]
        [InlineData("KopijuotiIPPM")]
        [InlineData("IssaugotiIArchyva")]
        public void ANewCmrSavedByTheCopyOrToTheArchiveShowsItsNumberInItsCaption(string command)
        {
            var shown = CopyNewCmr(folder, command);
            var row = Assert.Single(MuitineApplication.Environment.Database.Select<global::Fendezo.Muitine.Customs.Cmr.cmr_arc1>(null));
            // The window's caption and its package strip's caption box.
            Assert.Equal(new[] { "CMR - " + row.SPEC_KODAS, "CMR - " + row.SPEC_KODAS }, shown.Skip(shown.Count - 2));
        }
    }
}
