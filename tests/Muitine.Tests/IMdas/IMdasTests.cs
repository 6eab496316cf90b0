/*
 * Tests the H6/H7 documents, their archive, lists, print and page layout, and the IMDAS updater,
 * each on a database that TestDatabase creates under home. The constructor points the
 * IMdasDataSourceAddress setting at a free local port. Tests that need a gateway or data source
 * start an external process on that same port through StartStub, and Dispose kills it before the
 * base class cleans up. Connect logs user 01 in and returns the environment every later step uses,
 * while RunUpdater drives the updater's runner as its Main would and collects what it printed. UI
 * tests run through UiThread.Run, find controls with AllControls and close the windows they opened
 * in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.IMDAS.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Dtar;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.Hx.HxImport;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.IMdas
{
    /// <summary>
    /// H6/H7 declarations and the IMDAS updater (001) behind a passed licence check, on a database of the test's own, with
    /// the EMV/MDAS gateway and data source stand-ins started from their build output.
    /// </summary>
    public class IMdasTests : TestDatabase
    {
        /// <summary>
        /// One port per test instance, used both by the setting written below and by whatever
        /// process StartStub starts, so only one such process can listen at a time.
        /// </summary>
        private readonly int port = StandIns.FreePort();
        /// <summary>
        /// The process last started, or null; StartStub replaces it without stopping the previous
        /// one, so a test calls StopStub before starting another.
        /// </summary>
        private Process stub;

        public IMdasTests() : base("imdas")
        {
            // The text begins with a comma, so it is joined after the settings written before it.
            WriteSettings(", \"IMdasDataSourceAddress\": \"http://127.0.0.1:" + port + "\"");
        }

        public override void Dispose()
        {
            StopStub();
            base.Dispose();
        }

        private void StartStub(string project, string exe, string arguments = "")
        {
            stub = StandIns.Start(project, exe, port, arguments);
        }

        private void StopStub()
        {
            // Kill runs only while the process is still running; WaitForExit then makes sure it
            // has ended before the next start or the base cleanup, and with no process started
            // both lines do nothing.
            if (stub != null && !stub.HasExited) stub.Kill();
            stub?.WaitForExit();
        }

        /// <summary>
        /// The environment user 01 connects, behind a passed check with the IMDAS signature.
        /// </summary>
        private MuitineEnvironment Connect(MuitineApplicationRunner runner = null)
        {
            // Without a runner, a new one logs 01 in with its password and no splash screen; a
            // runner passed in is used as it is, so the caller can later call RunConnected on it.
            runner = runner ?? new MuitineApplicationRunner(new WinFormsFactory(), home, home) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
            return ConnectUser(runner);
        }

        /// <summary>
        /// Runs the updater's runner with the command line, as Main hands it on; gives what it printed.
        /// </summary>
        private static string RunUpdater(MuitineEnvironment environment, params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output goes into the StringWriter for the run, and the finally block
            // restores it even when the run fails.
            Console.SetOut(output);
            try
            {
                var runner = new IMdasUpdaterApplicationRunner(environment);
                // The command line is parsed into the runner before RunAsync, which then runs the
                // chosen mode.
                runner.InitializeFromCommandline(new IMdasUpdaterApplicationArguments(args));
                // Wait blocks until the asynchronous run has finished, and wraps any failure in an
                // AggregateException.
                runner.RunAsync().Wait();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// A new H7 sent from the main window (Naujas > NaujasH7Dokumentas > Tuscias, then
        /// SiustiPranesimaMdas) shows the MRN and state the gateway gave on its form.
        /// </summary>
        [Fact]
        public void SentH7ShowsTheGatewaysMrnAndStateOnItsForm()
        {
            UiThread.Run(() =>
            {
                // The runner is kept so that RunConnected below runs the main window's message
                // loop on it.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                var environment = Connect(runner);
                StartStub("EmvGateway", "emvgateway.exe");
                // The EMV login settings for Esis are saved with their service address pointing at
                // the gateway process on the test port, so the send reaches it.
                var settings = new EmvLoginData(new EmvSystemCommunicator { Mode = TraderApplicationMode.ModuleContext }.GetCommunicators(EmvSystems.Esis), true);
                settings.Main.ServiceAddress = $"http://127.0.0.1:{port}/emv";
                settings.Save();
                var shown = new List<string>();
                // Each step is taken again on the next tick until it is done (30 ticks at most): the H7 opens,
                // is sent, its log is written and its form shows the reply.
                var tries = 0;
                // A step returns true when it is done; false leaves it at the head of the queue to
                // be tried on the next tick.
                var steps = new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { Ribbon.Click("Tuscias", "NaujasH7Dokumentas"); return true; },
                    // Its window shows before its document has loaded, and sends only then.
                    () => ((global::Fendezo.Muitine.Core.Application.ModelCommandsFactory)environment.CustomsModule.Factory).GetActiveMuitineDocument() != null,
                    () => { Ribbon.Click("SiustiPranesimaMdas"); return true; },
                    () => { try { return OrmEntityRowCore.CreateList<TraderLog>(environment).Any(); } catch (Exception) { return false; } },
                    () => true,
                    () => { shown.AddRange(System.Windows.Forms.Application.OpenForms.Cast<Form>().SelectMany(form => AllControls(form)).OfType<TextBox>().Select(box => box.Text)); return true; },
                });
                // RunConnected blocks until the main window closes, so a one-second WinForms timer
                // drives the steps from inside that window's message loop.
                var timer = new Timer { Interval = 1000 };
                timer.Tick += (sender, e) =>
                {
                    var form = System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(item => item.Visible);
                    // A visible window whose caption ends in Exception is closed so that an error
                    // box does not stall the steps; while there is no main window or a modal
                    // window is on top, the tick waits.
                    if (form != null && form.Text.EndsWith("Exception", StringComparison.Ordinal))
                        form.Close();
                    else if (UiSystem.MainForm == null || form.Modal)
                        return;
                    else if (steps.Count > 0)
                    {
                        // A step is dropped once it reports done or on its 30th try, so a step
                        // that never succeeds holds the run for about 30 seconds at most.
                        if (steps.Peek()() || ++tries == 30)
                        {
                            steps.Dequeue();
                            tries = 0;
                        }
                    }
                    else
                    {
                        // With every step done, the timer stops and closing the main window lets
                        // RunConnected return.
                        timer.Stop();
                        ((Form)UiSystem.MainForm.NativeControl).Close();
                    }
                };
                timer.Start();
                runner.RunConnected(environment);

                // Exactly one log row must exist; its MRN and the gateway's Accepted state must be
                // among the box texts gathered from the open windows.
                var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
                Assert.Contains(log.MRN, shown);
                Assert.Contains("Accepted", shown);
                // Sent under its archive number, it takes that as its LRN, by which the archive lists join the log.
                Assert.Contains(log.LRN, shown);
                // Its archive keeps them, the window closed without saving.
                var row = new global::Fendezo.Muitine.Core.Orm.OrmEntityRow().GetList<hxarch1>(environment, new Expression()).Single();
                // The archive row's lrn matches the log's clrnnum with the padding trimmed, and
                // its mrn matches cmrnnum.
                Assert.Equal((log.clrnnum.Trim(), log.cmrnnum), (row.lrn, row.mrn));
            });
        }

        /// <summary>
        /// F3 / F4 in an H7 party's boxes ask its document for the home companies; the one picked fills the party.
        /// </summary>
        [Fact]
        public void H7PartyTakesTheCompanyPickedFromTheHomeCompanies()
        {
            var hx = new HxDocument();
            // No connection is needed: the request event is answered directly with one company
            // row.
            hx.ChooseHomeCompanyFormRequest += (args) => args.DataSource = new global::Fendezo.Muitine.Basic.UserDB.Organizacijos.orgalie { kodas = "P1", pavad1 = "UAB Siuntejas", imek_kod = "LT111" };
            var exporter = hx.Declaration.GoodsShipment.Exporter;
            exporter.MustShowForm = true;
            // With MustShowForm set, EoriCodeChanged raises the request, and the row's imek_kod
            // and pavad1 are copied into the exporter's EoriNo and Title1.
            exporter.EoriCodeChanged();
            Assert.Equal(("LT111", "UAB Siuntejas"), (exporter.EoriNo.Value, exporter.Title1.Value));
        }

        /// <summary>
        /// The logic check (LogineKontrole) of an H7 totals its goods' gross mass and finds a destination office not
        /// in its list.
        /// </summary>
        [Fact]
        public void H7LogicCheckTotalsTheGrossMassOfItsGoods()
        {
            Connect();
            var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
            hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
            var shipment = hx.Declaration.GoodsShipment;
            // Setting GoodsCount to 2 creates two goods items.
            shipment.GoodsCount.Value = 2;
            (shipment.GoodsItem[0].grossMass.Value, shipment.GoodsItem[1].grossMass.Value) = (2.5m, 1.2m);
            // XX999 is not in the office list, so Validate must attach a message to this field.
            hx.Declaration.CustomsOfficeOfImportReference.Value = "XX999";
            hx.Validate();
            // 2.5 + 1.2 = 3.7 is the total that Validate writes into the shipment's gross mass.
            Assert.Equal(3.7m, shipment.grossMass.Value);
            Assert.Contains(hx.ValidationResults.Messages, message => message.DataSource == hx.Declaration.CustomsOfficeOfImportReference);
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            // The control itself comes first, followed depth first by all of its descendants.
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));
        }

        [Fact]
        public void PingPrintsTheMarkerOfEachServiceThatAnswers()
        {
            var environment = Connect();
            // Both modules' addresses point at the one gateway process on the test port, under the
            // paths /mdas and /emv.
            environment.MdasModule.PAR_WSADDRESS.Value = $"http://127.0.0.1:{port}/mdas";
            environment.EmvModule.PAR_EMVADDRESS.Value = $"http://127.0.0.1:{port}/emv";
            StartStub("EmvGateway", "emvgateway.exe");
            var output = RunUpdater(environment, "-ping", "true");
            Assert.Contains("MDASPingSuccessful", output);
            Assert.Contains("EMVPingSuccessful", output);

            // Once the process is stopped neither service answers, and no PingSuccessful marker is
            // printed at all.
            StopStub();
            output = RunUpdater(environment, "-ping", "true");
            Assert.DoesNotContain("PingSuccessful", output);
        }

        [Fact]
        public void ImportTakesTheNewDeclarationsAndShipmentsOfTheDataSource()
        {
            var environment = Connect();
            // The data source process gets the home's data folder as its argument, quoted so a
            // path with spaces stays one argument.
            StartStub("ImdasDataSource", "imdasdatasource.exe", "\"" + Path.Combine(home, "data") + "\"");
            using (var client = new HttpClient())
            {
                // Two declarations, an H7 with one good and an H6 with none, and one shipment are
                // posted before the import; each Wait makes sure the post is done before the
                // updater runs.
                client.PostAsync($"http://127.0.0.1:{port}/api/declarations", new StringContent(
                    "[{\"DeclarationType\":\"H7\",\"Lrn\":\"LRN-H7-1\",\"Importer\":{\"Name\":\"UAB Pirkejas\"},\"Goods\":[{\"DescriptionOfGoods\":\"Knygos\",\"CommodityCode\":\"49019900\",\"GrossMass\":2.5,\"NetMass\":2}]}," +
                    "{\"DeclarationType\":\"H6\",\"Lrn\":\"LRN-H6-1\",\"Goods\":[]}]", Encoding.UTF8)).Wait();
                client.PostAsync($"http://127.0.0.1:{port}/api/shipments", new StringContent(
                    "[{\"ReferenceUCR\":\"UCR-1\",\"RegistrationDate\":\"2026-12-14T00:00:00\",\"Brutto\":12.5,\"AmountOfPieces\":3}]", Encoding.UTF8)).Wait();
            }

            // The import runs twice, and the checks below still expect one row per LRN and one
            // shipment, so a second import of the same data adds nothing.
            RunUpdater(environment, "-mode", "import");
            RunUpdater(environment, "-mode", "import");

            var rows = new global::Fendezo.Muitine.Core.Orm.OrmEntityRow();
            var declarations = rows.GetList<hxarch1>(environment, new Expression()).OrderBy(row => row.lrn).ToList();
            Assert.Equal(new[] { "LRN-H6-1", "LRN-H7-1" }, declarations.Select(row => row.lrn));
            Assert.Equal(new[] { "H6", "H7" }, declarations.Select(row => row.declarationType));
            // Goods rows join their declaration by id; after sorting by lrn, LRN-H6-1 comes before
            // LRN-H7-1, so index 1 is the H7.
            var goods = rows.GetList<hxarch2>(environment, new Expression().Eq(nameof(hxarch2.id), declarations[1].id)).Single();
            Assert.Equal(("Knygos", "49019900", 2.5m), (goods.descriptionOfGoods, goods.commodityCode, goods.grossMass));
            var shipment = rows.GetList<DtarHead>(environment, new Expression()).Single();
            Assert.Equal(("UCR-1", 3), (shipment.ReferenceUCR.Value, shipment.AmountOfPieces.Value));
            // The import also prints each declaration to a PDF in the print directory, named by
            // its type and LRN.
            Assert.Equal(new[] { "H6 LRN-H6-1.pdf", "H7 LRN-H7-1.pdf" }, Directory.GetFiles(environment.PrintDirectory, "*.pdf").Select(Path.GetFileName).OrderBy(name => name));
        }

        [Fact]
        public void H7SavedOpensFromTheH7ArchiveAsH7()
        {
            var environment = Connect();
            var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
            hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
            hx.Declaration.GoodsShipment.referenceNumberUCR.Value = "UCR-7";
            hx.Declaration.GoodsShipment.GoodsCount.Value = 2;
            hx.Declaration.GoodsShipment.GoodsItem[1].descriptionOfGoods.Value = "Knygos";
            // The code is typed with a dot; the summary below must show it as 490199 without one.
            hx.Declaration.GoodsShipment.GoodsItem[1].CommodityCode.calculateKpnCode.Value = "4901.99";
            // The page groups' values, the authorisations and a good's value and duty row come back too.
            var declaration = hx.Declaration;
            (declaration.Representative.EoriNo.Value, declaration.CustomsOfficeOfImportReference.Value, declaration.GoodsShipment.TransportCostsToDestination.amount.Value) = ("LTREP1", "LTVR1000", 12.5m);
            declaration.Authorisation.AddNew().referenceNumber.Value = "AUT1";
            declaration.Authorisation.AddNew().referenceNumber.Value = "AUT2";
            (declaration.GoodsShipment.GoodsItem[1].IntrinsicValue.amount.Value, declaration.GoodsShipment.GoodsItem[1].netMass.Value) = (99.9m, 3.5m);
            declaration.GoodsShipment.GoodsItem[1].DutiesAndTaxesInfo.AddNew().quantity.Value = 5;
            // ToArchive stores the document and gives it the ArchiveId that the reopen below
            // passes as Identity.
            hx.ToArchive();

            // As the H7 archive opens its row.
            var opened = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.ARCHYVAS7);
            // Opened through the ARCHYVAS7 kind, the document must come back as an H7, with every
            // value set above read back.
            Assert.True(opened.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.ARCHYVAS7, Identity = hx.ArchiveId, Mode = DocumentEngineMode.Edit }, true));
            Assert.Equal(MuitineDocumentType.H7, opened.DocumentKind);
            var goods = opened.Declaration.GoodsShipment.GoodsItem;
            Assert.Equal(("UCR-7", 2, "Knygos"), (opened.Declaration.GoodsShipment.referenceNumberUCR.Value, goods.Count, goods[1].descriptionOfGoods.Value));
            declaration = opened.Declaration;
            Assert.Equal(("LTREP1", "LTVR1000", 12.5m), (declaration.Representative.EoriNo.Value, declaration.CustomsOfficeOfImportReference.Value, declaration.GoodsShipment.TransportCostsToDestination.amount.Value));
            Assert.Equal(new[] { "AUT1", "AUT2" }, declaration.Authorisation.Select(row => row.referenceNumber.Value));
            Assert.Equal((99.9m, 3.5m, 5m), (goods[1].IntrinsicValue.amount.Value, goods[1].netMass.Value, goods[1].DutiesAndTaxesInfo.Single().quantity.Value));
            // The H7 summary of the goods (Pildymas > PrekiuSuvestine).
            var summary = new global::Fendezo.Muitine.IMdas.Summary.H7SummaryViewRenderer(opened);
            summary.Run();
            Assert.Contains("UCR-7", summary.Result);
            Assert.Contains("490199", summary.Result);
            Assert.Contains("Knygos", summary.Result);
            // Its print holds its goods too.
            Assert.Contains(global::Fendezo.Muitine.Core.Print.MuitineDocumentDataPdfCreator.GetLines(opened), line => line.EndsWith("[2].descriptionOfGoods: Knygos"));

            // Saving the reopened document again updates its row rather than adding one, as Single
            // shows, and keeps declarationType as H7.
            opened.Declaration.GoodsShipment.referenceNumberUCR.Value = "UCR-8";
            opened.ToArchive();
            var row = new global::Fendezo.Muitine.Core.Orm.OrmEntityRow().GetList<hxarch1>(environment, new Expression()).Single();
            Assert.Equal(("H7", "UCR-8"), (row.declarationType, row.referenceNumberUCR));
        }

        [Fact]
        public void H7ArchiveListsADeclarationOnceAndEachOfItsGoodsInTheGoodsView()
        {
            UiThread.Run(() =>
            {
                Connect();
                var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
                hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
                hx.Declaration.GoodsShipment.GoodsCount.Value = 2;
                hx.Declaration.GoodsShipment.GoodsItem[0].descriptionOfGoods.Value = "Batai";
                hx.Declaration.GoodsShipment.GoodsItem[1].descriptionOfGoods.Value = "Knygos";
                hx.ToArchive();

                // As Archyvas > H7Archyvas opens it.
                var model = (UiModelForm)ArchiveKind.H7.GetFormGetter()();
                model.Initialize(UiSystem.Instance.Factory);
                var form = (Form)model.GetControl().NativeControl;
                form.Show();
                try
                {
                    // ListDescriptor is not public and is read by reflection.
                    var list = (UiModelBaseListDescriptor)model.GetType().GetProperty("ListDescriptor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(model);
                    var engine = list.GetQueryEngine();
                    // The default list setting shows one row per declaration, even though the
                    // declaration has two goods.
                    Assert.Single(engine.Execute().Rows);
                    // The PagalPrekes setting, found by its translated title, shows one row for
                    // each good, in the order they were typed.
                    engine.SetCurrentSetting(engine.Settings.Single(setting => setting.Title == global::Fendezo.Klevas.Lang.GetString("PagalPrekes")));
                    Assert.Equal(new[] { "Batai", "Knygos" }, engine.Execute().Rows.Cast<System.Data.DataRow>().Select(row => row["DESCRIPTIONOFGOODSHXPR"].ToString()));
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void H7GoodsListShowsEachGoodInItsOwnForm()
        {
            UiThread.Run(() =>
            {
                Connect();
                var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
                hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
                var controller = new global::Fendezo.Muitine.IMdas.HxDocumentUiModelController(UiSystem.Instance.Factory, hx);
                var form = new Form { Width = 1250, Height = 900 };
                // Only the controller's goods container is shown, in a form wide enough for a
                // good's row layout.
                form.Controls.Add((Control)controller.GoodsContainer.NativeControl);
                form.Show();
                try
                {
                    // A goods count typed in shows that many goods, each in its own form.
                    hx.Declaration.GoodsShipment.GoodsCount.Value = 2;
                    // DoEvents lets the goods grid react to the count change before it is read.
                    System.Windows.Forms.Application.DoEvents();
                    var grid = AllControls(form).OfType<DataGridView>().Single();
                    Assert.Equal(2, grid.RowCount);
                    Assert.Contains(AllControls(grid).OfType<TextBox>(), box => box.Text == "2");
                    // A row taller than 50 holds a whole good's form, not a single line.
                    Assert.True(grid.Rows[1].Height > 50);
                    // The top row's groups are as wide as their boxes: the number's (a 25 wide box) leaves the code's beside it uncovered.
                    var captions = AllControls(grid).OfType<TextBox>().ToList();
                    var (number, code) = (captions.First(box => box.Text == "PrNr").Parent, captions.First(box => box.Text == "PrekesKodas").Parent);
                    // On screen, the number group's right edge may pass the code group's left edge
                    // by at most 5 pixels.
                    Assert.True(number.PointToScreen(new System.Drawing.Point(number.Width, 0)).X <= code.PointToScreen(System.Drawing.Point.Empty).X + 5);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void PreviousDocumentAddedInItsListStaysInTheGood()
        {
            UiThread.Run(() =>
            {
                Connect();
                var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
                hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
                hx.Declaration.GoodsShipment.GoodsCount.Value = 1;
                var good = hx.Declaration.GoodsShipment.GoodsItem[0];
                // The list the good's Sarasas opens for its previous documents.
                var list = new global::Fendezo.Muitine.IMdas.List.SupportingDocumentUiModelListDescriptor(good, good.PreviousDocument);
                list.Initialize(UiSystem.Instance.Factory);
                var form = new Form { Width = 700, Height = 400 };
                form.Controls.Add((Control)list.GetControl().NativeControl);
                form.Show();
                try
                {
                    // Naujas, the new row's number typed, Issaugoti.
                    list.OnNewRecord(this, null);
                    // The edit form is the last one opened; NotSame checks that OnNewRecord really
                    // opened a window.
                    var edit = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last();
                    Assert.NotSame(form, edit);
                    // The second editable box takes the number; the first editable box is the
                    // document type, the one the F3 test uses.
                    AllControls(edit).OfType<TextBox>().Where(box => !box.ReadOnly).ElementAt(1).Text = "XYZ9";
                    AllControls(edit).OfType<Button>().First(button => button.Text == global::Fendezo.Klevas.Lang.GetString("Issaugoti")).PerformClick();
                    System.Windows.Forms.Application.DoEvents();
                }
                finally
                {
                    // OpenForms is copied with ToList first, because closing a form changes that
                    // collection while it is being walked.
                    foreach (var open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
                }

                // The row saved through the edit form must still be in the good's PreviousDocument
                // after every window was closed.
                Assert.Equal("XYZ9", good.PreviousDocument.Cast<DocumentInfoGroup>().Single().referenceNumber.Value);
            });
        }

        [Fact]
        public void EngineKeepsTheDataSourceFailureWhenItDoesNotThrow()
        {
            var environment = Connect();
            var engine = new HxEngine(environment, new DRAVARIODataSourceApi(new HttpClient()), null, null) { Mode = HxEngineMode.Import, ThrowsException = false };
            // With ThrowsException off, the import's failure is kept in IsError and Exception
            // instead of being thrown.
            engine.Run();
            Assert.True(engine.IsError);
            Assert.IsType<HttpRequestException>(engine.Exception);

            // With ThrowsException on, the same Run throws that exception to the caller.
            engine.ThrowsException = true;
            Assert.Throws<HttpRequestException>(() => engine.Run());
        }

        [Fact]
        public void ArgumentsTakeTheLastValueOfEachExactOption()
        {
            // Options match their exact names, so -Mode and --pass=x are ignored; a repeated -user
            // keeps the last value, the mode value is trimmed, ping accepts TRUE, and -sign abc
            // does not parse, which leaves None.
            var arguments = new IMdasUpdaterApplicationArguments(new[] { "-mode", " OpenAndSave ", "-user", "05", "-user", "07", "-Mode", "import", "--pass=x", "-ping", "TRUE", "-sign", "abc", "-home", home });
            Assert.Equal(HxEngineMode.OpenAndSave, arguments.Mode);
            Assert.Equal("07", arguments.User);
            Assert.Null(arguments.Password);
            Assert.True(arguments.Ping);
            Assert.Equal(muitine.server.Shared.Enums.CloudHasp.Signatures.None, arguments.Signatures);
            Assert.Equal(home, arguments.HomePath);

            // An unknown mode falls back to Load, the user defaults to 00, yes does not count as
            // true for ping, and a numeric -sign is taken as the flag value 8.
            arguments = new IMdasUpdaterApplicationArguments(new[] { "-mode", "other", "-ping", "yes", "-sign", "8" });
            Assert.Equal(HxEngineMode.Load, arguments.Mode);
            Assert.Equal("00", arguments.User);
            Assert.False(arguments.Ping);
            Assert.Equal((muitine.server.Shared.Enums.CloudHasp.Signatures)8, arguments.Signatures);
        }

        /// <summary>
        /// The home the arguments without -home find for a program started from the folder.
        /// </summary>
        private static string HomeOf(string executablePath)
        {
            var arguments = new IMdasUpdaterApplicationArguments(new string[0]);
            // ExecutablePath is set by reflection on the base class, and the non-public
            // GetHomePath is then called as it runs when -home is absent.
            typeof(global::Fendezo.Klevas.Core.Application.ApplicationArguments).GetProperty("ExecutablePath").SetValue(arguments, executablePath);
            return (string)typeof(IMdasUpdaterApplicationArguments).GetMethod("GetHomePath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(arguments, null);
        }

        [Fact]
        public void HomeWithoutOptionFollowsTheExecutableFolder()
        {
            // As traced below: app/bin/Debug gives home/test; a path under Muitine.Server gives
            // Muitine.Server/test; app/bin gives home; app/System gives app.
            Assert.Equal(Path.Combine(home, "test"), HomeOf(Path.Combine(home, "app", "bin", "Debug")));
            Assert.Equal(Path.Combine(home, "Muitine.Server", "test"), HomeOf(Path.Combine(home, "Muitine.Server", "a", "b", "c", "bin", "Debug")));
            Assert.Equal(home, HomeOf(Path.Combine(home, "app", "bin")));
            Assert.Equal(Path.Combine(home, "app"), HomeOf(Path.Combine(home, "app", "System")));
            // The system/bin folder is created first, because its presence is what makes inst its
            // own home; other, without it, is also kept as it is.
            Directory.CreateDirectory(Path.Combine(home, "inst", "system", "bin"));
            Assert.Equal(Path.Combine(home, "inst"), HomeOf(Path.Combine(home, "inst")));
            Assert.Equal(Path.Combine(home, "other"), HomeOf(Path.Combine(home, "other")));
        }

        /// <summary>
        /// The list a good's Sarasas opens for its previous documents, shown in a window of its own.
        /// </summary>
        private global::Fendezo.Muitine.IMdas.List.SupportingDocumentUiModelListDescriptor ShowPreviousDocuments(out GoodsItemGroup good)
        {
            // Connects first so that UiSystem.Instance.Factory and the document's environment
            // exist for the list.
            Connect();
            var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
            hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
            hx.Declaration.GoodsShipment.GoodsCount.Value = 1;
            good = hx.Declaration.GoodsShipment.GoodsItem[0];
            var list = new global::Fendezo.Muitine.IMdas.List.SupportingDocumentUiModelListDescriptor(good, good.PreviousDocument);
            list.Initialize(UiSystem.Instance.Factory);
            var form = new Form { Width = 700, Height = 400 };
            form.Controls.Add((Control)list.GetControl().NativeControl);
            form.Show();
            return list;
        }

        /// <summary>
        /// The forms are walked newest first, so a row's edit form is saved before the list behind
        /// it closes; ToList copies OpenForms because closing changes it.
        /// </summary>
        private static void CloseAllForms()
        {
            // A row's edit form is left by its Issaugoti: closing it asks whether to save.
            foreach (var open in System.Windows.Forms.Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                var save = AllControls(open).OfType<Button>().FirstOrDefault(button => button.Text == global::Fendezo.Klevas.Lang.GetString("Issaugoti"));
                if (save != null)
                    save.PerformClick();
                else
                    open.Close();
            }
        }

        [Fact]
        public void RowFormOfAGoodsDocumentListCaptionsEachBoxWithItsColumn()
        {
            UiThread.Run(() =>
            {
                try
                {
                    ShowPreviousDocuments(out _).OnNewRecord(this, null);
                    var texts = AllControls(System.Windows.Forms.Application.OpenForms.Cast<Form>().Last()).OfType<TextBox>().Select(box => box.Text).ToList();
                    // Each caption is looked up through Lang, so the check holds in whichever
                    // language the texts are loaded.
                    Assert.All(new[] { "Tipas", "Numeris", "GaliojimoData", "OtherNumber" }, caption => Assert.Contains(global::Fendezo.Klevas.Lang.GetString(caption), texts));
                }
                finally
                {
                    CloseAllForms();
                }
            });
        }

        [Fact]
        public void RowsAddedToAGoodsDocumentListAreNumberedAfterTheLast()
        {
            UiThread.Run(() =>
            {
                GoodsItemGroup good;
                try
                {
                    var list = ShowPreviousDocuments(out good);
                    foreach (var number in new[] { "A1", "A2" })
                    {
                        list.OnNewRecord(this, null);
                        var edit = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last();
                        AllControls(edit).OfType<TextBox>().Where(box => !box.ReadOnly).ElementAt(1).Text = number;
                        AllControls(edit).OfType<Button>().First(button => button.Text == global::Fendezo.Klevas.Lang.GetString("Issaugoti")).PerformClick();
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                finally
                {
                    CloseAllForms();
                }

                // Two rows saved one after the other are numbered 1 and 2, each one after the last
                // already in the list.
                Assert.Equal(new[] { 1, 2 }, good.PreviousDocument.Select(document => document.sequenceNumber.Value));
            });
        }

        /// <summary>
        /// F3 in a row's document type box opens the doknumer list once; Escape closes it.
        /// </summary>
        [Fact]
        public void F3InARowsDocumentTypeOpensOneListThatEscapeCloses()
        {
            UiThread.Run(() =>
            {
                // -1 marks a step that never ran, so a timer that never fired fails the final
                // check.
                int pickers = -1, left = -1;
                try
                {
                    ShowPreviousDocuments(out _).OnNewRecord(this, null);
                    var forms = System.Windows.Forms.Application.OpenForms;
                    // The windows open before F3 are the base that both counts below are taken
                    // from.
                    int shown = forms.Count;
                    var type = AllControls(forms.Cast<Form>().Last()).OfType<TextBox>().First(box => !box.ReadOnly);
                    // One step runs per tick: the first counts the windows F3 opened and sends
                    // Escape to the newest, and the second counts the windows left.
                    var steps = new Queue<System.Action>(new System.Action[]
                    {
                        () =>
                        {
                            pickers = forms.Count - shown;
                            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(forms.Cast<Form>().Last(), new object[] { new KeyEventArgs(Keys.Escape) });
                        },
                        () => left = forms.Count - shown,
                    });
                    var timer = new Timer { Interval = 1000 };
                    timer.Tick += (sender, e) =>
                    {
                        if (steps.Count > 0)
                            steps.Dequeue()();
                        else
                        {
                            timer.Stop();
                            // Once the steps are done, any window still open beyond the starting
                            // count is closed, newest first.
                            while (forms.Count > shown)
                                forms[forms.Count - 1].Close();
                        }
                    };
                    timer.Start();
                    // F3 goes straight to the box's OnKeyDown; the steps run from the timer, so
                    // they still run while a window that F3 opened holds its own message loop.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(type, new object[] { new KeyEventArgs(Keys.F3) });
                    // After OnKeyDown returns, events are handled until the last tick has stopped
                    // the timer.
                    while (timer.Enabled)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                finally
                {
                    CloseAllForms();
                }

                // F3 must have opened exactly one window, and Escape must have left none.
                Assert.Equal((1, 0), (pickers, left));
            });
        }
    

        /// <summary>
        /// The H6/H7 print (Dokumentas > Spausdinimas) makes an Excel file of the declaration, the one output its print page has.
        /// </summary>
        [Fact]
        public void H7PrintMakesAnExcelFileOfItsData()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
                hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
                hx.Declaration.GoodsShipment.referenceNumberUCR.Value = "UCR-XL";
                var model = new HxPrintUiModellForm(hx);
                model.Initialize(UiSystem.Instance.Factory);
                var form = (Form)model.GetControl().NativeControl;
                form.Show();
                // The opener's message (nothing opens an .xlsx here) is closed.
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    // Only modal windows without a progress bar are closed, so the export's
                    // progress window is left to finish.
                    foreach (var open in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(open => open.Modal && !AllControls(open).OfType<ProgressBar>().Any()).ToList())
                        open.Close();
                };
                timer.Start();
                try
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Formuoti, found by its translated text, runs the export; the timer closes
                    // the message that follows it.
                    AllControls(form).OfType<Button>().First(button => button.Text == global::Fendezo.Klevas.Lang.GetString("Formuoti")).PerformClick();
                }
                finally
                {
                    timer.Stop();
                    form.Close();
                }

                // The single .xlsx is read with MiniExcel; without a header row each row's keys
                // are the column letters, and the file holds a field name in A and its value in B.
                var rows = MiniExcelLibs.MiniExcel.Query(Directory.GetFiles(environment.PrintDirectory, "*.xlsx").Single()).Cast<IDictionary<string, object>>();
                Assert.Contains(rows, row => (string)row["A"] == "referenceNumberUCR" && (string)row["B"] == "UCR-XL");
            });
        }

        [Fact]
        public void H7PageShowsItsGroupsAndAuthorisationAndDutyRowsAreTypedInTheirBoxes()
        {
            UiThread.Run(() =>
            {
                var hx = NewH7Page(out var page);
                var form = new Form { Width = 1250, Height = 900 };
                form.Controls.Add((Control)page.GetControl().NativeControl);
                var list = new global::Fendezo.Muitine.IMdas.List.AuthorisationUiModelListDescriptor(hx.Declaration, hx.Declaration.Authorisation);
                list.Initialize(UiSystem.Instance.Factory);
                form.Controls.Add((Control)list.GetControl().NativeControl);
                hx.Declaration.GoodsShipment.GoodsCount.Value = 1;
                var good = hx.Declaration.GoodsShipment.GoodsItem[0];
                var duties = new global::Fendezo.Muitine.IMdas.List.DutyUiModelListDescriptor(good, good.DutiesAndTaxesInfo);
                duties.Initialize(UiSystem.Instance.Factory);
                form.Controls.Add((Control)duties.GetControl().NativeControl);
                form.Show();
                try
                {
                    var texts = AllControls(form).OfType<TextBox>().Select(box => box.Text).ToList();
                    // These captions are compared as they stand, without a Lang lookup.
                    Assert.All(new[] { "Atstovas", "PaskirtiesIstaiga", "TransportoIslaidos", "Authorisation", "Priedai" }, caption => Assert.Contains(caption, texts));
                    // A new authorisation's row form: its number and holder typed in.
                    list.OnNewRecord(this, null);
                    // Among the editable boxes, the second and third take the number and the
                    // holder; the first is left as it is.
                    var boxes = AllControls(System.Windows.Forms.Application.OpenForms.Cast<Form>().Last()).OfType<TextBox>().Where(box => !box.ReadOnly).ToList();
                    (boxes[1].Text, boxes[2].Text) = ("LTAUT1", "LT123");
                    AllControls(System.Windows.Forms.Application.OpenForms.Cast<Form>().Last()).OfType<Button>().First(button => button.Text == global::Fendezo.Klevas.Lang.GetString("Issaugoti")).PerformClick();
                    // A good's new duty row: its quantity typed in.
                    duties.OnNewRecord(this, null);
                    // The quantity goes into the last editable box; the duty row form is left
                    // open, and CloseAllForms saves it through its Issaugoti.
                    AllControls(System.Windows.Forms.Application.OpenForms.Cast<Form>().Last()).OfType<TextBox>().Where(box => !box.ReadOnly).Last().Text = "5";
                }
                finally
                {
                    CloseAllForms();
                }
                // Both rows reach the document only through their forms' Issaugoti, in the finally
                // block for the duty row.
                Assert.Contains(hx.Declaration.Authorisation, row => row.referenceNumber.Value == "LTAUT1" && row.holderOfAuthorisation.Value == "LT123");
                Assert.Contains(good.DutiesAndTaxesInfo, row => row.quantity.Value == 5);
            });
        }
    
        [Fact]
        public void H7GoodsBoxesAndListButtonsAreNotCoveredByTheirNeighbours()
        {
            UiThread.Run(() =>
            {
                var hx = NewH7Page(out var page);
                var form = new Form { Width = 1250, Height = 1000 };
                form.Controls.Add((Control)page.GetControl().NativeControl);
                hx.Declaration.GoodsShipment.GoodsCount.Value = 1;
                form.Show();
                var covered = new List<string>();
                try
                {
                    // The packaging list's button, its count and the procedure boxes lay under the hidden
                    // "various" box that widened the duty and packaging groups.
                    foreach (var control in AllControls(form).Where(c => c.Visible && (c is Button || (c is TextBox box && !box.ReadOnly))))
                    {
                        // For every visible button and editable box, the screen point at its
                        // centre is tested.
                        var point = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2));
                        Control top = form;
                        // Starting from the form, GetChildAtPoint descends into the deepest
                        // visible control at that point.
                        for (Control child; (child = top.GetChildAtPoint(top.PointToClient(point), GetChildAtPointSkip.Invisible)) != null; top = child) { }
                        // If the deepest control is neither this control nor inside it, a
                        // neighbour covers the control's centre.
                        if (top != control && !AllControls(control).Contains(top))
                            covered.Add(control.Text + " at " + form.PointToClient(point));
                    }
                }
                finally
                {
                    CloseAllForms();
                }
                Assert.Empty(covered);
            });
        }

        [Fact]
        public void H7AttachmentListButtonsLieSideBySide()
        {
            UiThread.Run(() =>
            {
                var hx = NewH7Page(out var page);
                // Mono kept the places the strip gave its buttons while it was narrow: Pasalinti lay over Naujas.
                var buttons = AllControls((Control)page.GetControl().NativeControl).OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().ToList();
                Assert.Equal(new[] { "Naujas", "Redaguoti", "Pasalinti" }, buttons.Take(3).Select(button => button.Text));
                // Each button after the first must start exactly where the one before it ends, so
                // no two overlap or leave a gap.
                Assert.All(buttons.Skip(1), button => Assert.Equal(buttons[buttons.IndexOf(button) - 1].Bounds.Right, button.Bounds.Left));
            });
        }

        /// <summary>
        /// A new H7 and its page, as Naujas > H7 opens it.
        /// </summary>
        private HxDocument NewH7Page(out global::Fendezo.Muitine.IMdas.HxDocumentUiModelDescriptor page)
        {
            Connect();
            var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
            hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
            // The page descriptor wraps a controller for the document, and is initialized before
            // the tests call GetControl on it.
            page = new global::Fendezo.Muitine.IMdas.HxDocumentUiModelDescriptor(new global::Fendezo.Muitine.IMdas.HxDocumentUiModelController(UiSystem.Instance.Factory, hx));
            page.Initialize(UiSystem.Instance.Factory);
            return hx;
        }
    }
}
