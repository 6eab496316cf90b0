/*
 * Drives customs documents through the EMV communicator to a gateway process that listens on a
 * free local port, on a database the TestDatabase base sets up for this class. The constructor
 * connects a user, saves the gateway's address into the EMV settings and starts the process.
 * Dispose kills it before the base teardown runs. Each test builds a document (a BD through NewBd,
 * an H7, an LB20 or an arrival), sends it through Run or an EmvSystemCommunicator, then inspects
 * the single TraderLog row and its messages. Tests that open modal Windows Forms dialogs use
 * timers on the UI thread to press their buttons, and certificates added to the current user's
 * store are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.MDAS;
using Fendezo.Muitine.Bap;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.Bd.Archive;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Ncts.IELB20LT;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.TraderRegister.IE07;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Emv
{
    /// <summary>
    /// A BD sent to customs through the EMV gateway's stand-in (job 26), behind a passed licence
    /// check, on a database of the test's own.
    /// </summary>
    public class EmvMessagesTests : TestDatabase
    {
        /// <summary>
        /// Chosen once per test instance. StartGateway always relaunches on this same port, so the
        /// saved settings stay valid after a restart. Two tests also point the MDAS service address
        /// at this port under the /mdas path.
        /// </summary>
        private int port;
        /// <summary>
        /// The connected user's environment. Every TraderLog and representative list below is read
        /// through it.
        /// </summary>
        private MuitineEnvironment environment;
        /// <summary>
        /// Null until StartGateway runs. Some tests replace it through StopGateway and StartGateway
        /// in the middle of a test.
        /// </summary>
        private Process gateway;

        /// <summary>
        /// All setup runs inside UiThread.Run. The runner, the settings and the process start
        /// happen in order: the port is chosen, the address is saved, then the gateway starts.
        /// </summary>
        public EmvMessagesTests() : base("emv")
        {
            UiThread.Run(() =>
            {
                // The runner carries a default user and password, so ConnectUser can log in
                // without a prompt.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                environment = ConnectUser(runner);
                // The port is taken before the settings are saved, so the saved address and the
                // launched process agree.
                port = StandIns.FreePort();
                // The gateway's address as the EMV settings page keeps it (Parametrai > BdParametrai > EmVartai).
                var settings = new EmvLoginData(new EmvSystemCommunicator { Mode = TraderApplicationMode.ModuleContext }.GetCommunicators(EmvSystems.Esis), true);
                // The only link between the communicator and the gateway. A send only reaches the
                // process through this saved address, which is why Save runs before the first
                // test's Run.
                settings.Main.ServiceAddress = $"http://127.0.0.1:{port}/emv";
                // Saved before StartGateway, so the gateway is already addressed when it first
                // answers.
                settings.Save();
                // Started last, after the address is in place.
                StartGateway();
            });
        }

        /// <summary>
        /// The gateway is stopped first and the base teardown runs second, so the process is gone
        /// before the test's database is released.
        /// </summary>
        public override void Dispose()
        {
            StopGateway();
            base.Dispose();
        }

        private void StartGateway()
        {
            // Returns the started process. StopGateway needs it to end the process, and the tests
            // that restart the gateway call this again on the same port.
            gateway = StandIns.Start("EmvGateway", "emvgateway.exe", port, "");
        }

        private void StopGateway()
        {
            // Does nothing for a process that was never started or has already exited. That lets
            // Dispose run after a test that stopped the gateway without restarting it.
            if (gateway == null || gateway.HasExited) return;
            gateway.Kill();
            // Waits for the exit, so a following StartGateway on the same port does not race the
            // dying process.
            gateway.WaitForExit();
        }

        /// <summary>
        /// Creates a new BD through the package manager in New mode and fails the test if
        /// PrepareData refuses. It then sets the declaration type D001 and the first goods item's
        /// commodity code, and archives the document. Callers then send an archived document whose
        /// RegistrationNumber the tests compare with the log's LRN.
        /// </summary>
        private static BDDocument NewBd(string type)
        {
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
            Assert.True(package.Documents[0].PrepareData(null));
            var bd = (BDDocument)package.Documents[0].DataSource;
            bd.Header.D001.Value = type;
            // This code is what the tests later search for in the sent XML and in the stylesheet
            // output.
            bd.Goods[0].D33.D33.Value = "84713000";
            bd.ToArchive();
            return bd;
        }

        /// <summary>
        /// Builds a communicator with the declaration-form caller and the given mode, runs it
        /// synchronously and returns it, so callers can read Result. Arguments a mode does not need
        /// stay null; Synchronize and Reconnect pass no source at all.
        /// </summary>
        private static EmvSystemCommunicator Run(TraderApplicationMode mode, object source = null, string fileName = null, TraderMessagesFilter filter = null)
        {
            var runner = new EmvSystemCommunicator { Caller = EmvSystemCommunicatorCaller.DeclarationCreateEmvForm, Mode = mode, Source = source, FileName = fileName, Filter = filter };
            runner.Run();
            return runner;
        }

        [Fact]
        public void SentBdIsRegisteredLoggedAndSavedAsXml()
        {
            // One BD covers three modes in order. Send creates the log row, Synchronize must then
            // find nothing new, and Saving writes the same BD to a file without the gateway.
            var bd = NewBd("IM");
            var sent = Run(TraderApplicationMode.Send, bd);
            Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            Assert.Equal(bd.RegistrationNumber, log.LRN);
            // The gateway's MRN has two digits, then LT, then twelve digits.
            Assert.Matches("^[0-9]{2}LT[0-9]{12}$", log.MRN);
            Assert.True(log.lreceive);
            Assert.Contains(log.MRN, sent.Result.ExecuteLog);
            // Ordered by imessid, the outgoing "sent" message comes before the gateway's
            // "Accepted" answer.
            Assert.Equal(new[] { "sent", "Accepted" }, log.MessagesList.OrderBy(message => message.imessid).Select(message => message.cmessage));
            // cfile holds the path of the saved outgoing XML, so the goods' commodity code must
            // appear in that file.
            Assert.Contains("84713000", File.ReadAllText(log.MessagesList.First(message => message.cmessage == "sent").cfile));
            // The message log's preview lists both (MdasPranesimai, a record opened).
            Assert.Equal(new[] { "sent", "Accepted" }, MdasTreeCollection.Create(log).Select(node => node.Caption));

            // The start-up refresh asks the gateway and finds nothing new.
            var refreshed = Run(TraderApplicationMode.Synchronize);
            Assert.False(refreshed.Result.IsError);
            // An empty LastUpdated means no log record changed, because the only declaration was
            // already marked as received.
            Assert.Empty(refreshed.Result.LastUpdated);

            // Saving mode writes to the given file rather than sending. The root carries the LRN
            // as its lrn attribute, and each field is an Item whose name ends with the field code.
            var file = Path.Combine(home, "bd.xml");
            Run(TraderApplicationMode.Saving, bd, file);
            var message = XElement.Load(file);
            Assert.Equal(bd.RegistrationNumber, (string)message.Attribute("lrn"));
            Assert.Contains(message.Elements("Item"), item => item.Value == "IM" && ((string)item.Attribute("name")).EndsWith("D001"));
        }

        [Fact]
        public void SentTrBdIsListedInTheBdArchiveWithItsGatewayMessage()
        {
            UiThread.Run(() =>
            {
                // Runs on the UI thread. The answer is pushed into the BD and the BD is archived
                // again, so the archive query can show the MRN.
                var bd = NewBd("TR");
                Assert.False(Run(TraderApplicationMode.Send, bd).Result.IsError);
                var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
                // The BD's dispatcher hands the answer to the open BD, which is saved then.
                bd.UpdateByEmvInfo(log);
                bd.ToArchive();

                var engine = new QueryEngine(MuitineApplication.Environment, new BDArchiveQuery());
                engine.Initialize();
                // The MRNBDEM column is added to the current setting before Execute, so the single
                // returned row carries that field to compare with the log.
                engine.CurrentSetting.Columns.Add(new ColumnItem(engine.CurrentSetting, engine.Fields["MRNBDEM"], 100));
                Assert.Equal(log.MRN, Assert.Single(engine.Execute().Rows.Cast<System.Data.DataRow>())["MRNBDEM"]);
            });
        }

        [Fact]
        public void LoggedMessageIsShownThroughTheShippedStylesheet()
        {
            // The stylesheets ship beside the program in SYSTEM/xslt, as the build puts them.
            var xslt = Directory.CreateDirectory(environment.EmvModule.XsltDirectory).FullName;
            // Walks up from the test binaries until a folder holding Muitine.sln is found. The
            // test therefore has to run from inside the solution tree to reach the shipped xslt
            // folder.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Muitine.sln"))) root = root.Parent;
            foreach (var file in Directory.GetFiles(Path.Combine(root.FullName, "002_Muitine", "SYSTEM", "xslt")))
                File.Copy(file, Path.Combine(xslt, Path.GetFileName(file)));
            Run(TraderApplicationMode.Send, NewBd("IM"));
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            // All three stylesheets are applied to the same outgoing message. Each must keep the
            // commodity code and produce an HTML table.
            foreach (var stylesheet in new[] { "mdas.xslt", "ncts.xslt", "imdas.xslt" })
            {
                var sent = log.MessagesList.First(message => message.cmessage == "sent");
                // A fresh transformator is used per stylesheet, so no transform or source carries
                // over between iterations.
                var transformator = new MessageTranformator(environment);
                transformator.SetTransform(Path.Combine(xslt, stylesheet), environment.EmvModule.EmvSystemDirectory);
                // The stored bytes are read as UTF-8 into the reader that becomes the transform's
                // source.
                using (var reader = System.Xml.XmlReader.Create(new StringReader(Encoding.UTF8.GetString(sent.Storage.Bytes))))
                {
                    transformator.SetSource(reader);
                    transformator.Run();
                }
                Assert.Contains("84713000", transformator.Result);
                Assert.Contains("<table>", transformator.Result);
            }
        }

        [Fact]
        public void H7IsSentUnderItsArchiveNumberUntilItHasAnLrn()
        {
            // The H7 is made through the document-type factory and prepared as New. It is archived
            // (the async call is waited on) before sending, so it has an archive identity.
            var hx = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
            hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
            hx.Declaration.GoodsShipment.referenceNumberUCR.Value = "UCR-1";
            hx.ToArchiveAsync().Wait();
            var sent = Run(TraderApplicationMode.Send, hx);
            Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            // Before it has an LRN of its own, the log's LRN is the document's IdentityString.
            Assert.Equal(hx.IdentityString, log.LRN);
            Assert.Contains("UCR-1", Encoding.UTF8.GetString(sent.Result.GeneratedXmlContents));

            // Reopened from the archive, it shows the state of its trader log record.
            var opened = (HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.ARCHYVAS7);
            // Reopened by ArchiveId through the archive document type in Edit mode. Its IMdasState
            // then reflects the log record's "Accepted" state.
            Assert.True(opened.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.ARCHYVAS7, Identity = hx.ArchiveId, Mode = DocumentEngineMode.Edit }, true));
            Assert.Equal("Accepted", opened.IMdasState.Value);
        }

        [Fact]
        public void Lb20OfAWarehouseReleaseIsSentUnderItsDeclarationsNumbers()
        {
            // The release head is never saved. FillLb20ByWarehouseRelease takes the numbers
            // straight from its fields.
            var release = new MsReleaseHead();
            release.DeclarationLrn.Value = "LRN-REL-1";
            release.DeclarationMrn.Value = "26LT000000000000777";
            release.Reference.Value = "VZ-1";
            var batch = new NewMdas(typeof(IELB20LT)) { IsNew = true };
            batch.FillLb20ByWarehouseRelease(release);
            // MessageSending mode needs the batch as the source and its MessagesType as the target
            // type. Unlike Run, no caller is set.
            var sent = new EmvSystemCommunicator { Mode = TraderApplicationMode.MessageSending, Source = batch, TargetType = batch.MessagesType };
            sent.Run();
            Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            // The LB20 is logged under the release's declaration LRN and MRN, not under a number
            // of its own.
            Assert.Equal(("LRN-REL-1", "26LT000000000000777"), (log.LRN, log.MRN));
            Assert.Contains("VZ-1", Encoding.UTF8.GetString(sent.Result.GeneratedXmlContents));
        }

        [Fact]
        public void Lb20OfAReleaseHoldsItsLinesOnItsFormAndIsSentWithThem()
        {
            UiThread.Run(() =>
            {
                // Identity null creates a new record. The storage declaration's MRN is the one
                // every manifest document must carry below, not the release's MRN.
                var storage = OrmEntityRowCore.CreateRecordByIdentity<MsStorageHead>(environment, null);
                storage.DeclarationMrn.Value = "26LT000000000000547";
                storage.Save();
                var release = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseHead>(environment, null);
                release.DeclarationLrn.Value = "LRN-REL-2";
                release.DeclarationMrn.Value = "26LT000000000000778";
                release.Save();
                // Two release lines, each made from a freshly stored line with the same ten-digit
                // commodity code. Their masses add to 160.
                foreach (var mass in new[] { 60m, 100m })
                {
                    var stored = storage.CreateNewDetailRecord();
                    stored.CommodityCode.Value = "8471300000";
                    stored.Save();
                    // Each release line is created from a stored line, which links it to that
                    // line's storage declaration.
                    var line = release.CreateNewDetailRecord(stored);
                    line.Brutto = mass;
                    line.Save();
                }
                var batch = new NewMdas(typeof(IELB20LT)) { IsNew = true };
                batch.FillLb20ByWarehouseRelease(release);
                // Items are numbered 1 and 2 in creation order, keep their gross masses, and carry
                // the first six digits of the commodity code ("8471300000" gives "847130").
                Assert.Equal(new[] { (1, 60m, "847130"), (2, 100m, "847130") }, batch.ManifestList.Select(item => (item.Documents.Single().GoodsItemNumber, item.GrossMass, item.HarmonisedSystemSubheadingCode)));
                Assert.All(batch.ManifestList, item => Assert.Equal("26LT000000000000547", item.Documents.Single().Mrn));

                // The form composes the message (saving no row of its own) and shows the goods under the fields, the totals below them.
                var form = new LB20UiModelForm(batch);
                form.Initialize(UiSystem.Instance.Factory);
                // The native control is disposed when the checks end.
                using ((IDisposable)form.GetControl())
                {
                    var controller = (NewMdasMessagesUiModelController)form.Controller;
                    var goods = (System.Windows.Forms.SplitContainer)controller.GoodsListSplitter.NativeControl;
                    var total = (System.Windows.Forms.Control)controller.AllBrutoTextBox.View.NativeControl;
                    // The form builds a message from the batch and is not editing a database row.
                    Assert.False(controller.IsDatabaseRowEditMode);
                    // The goods splitter is undocked with a fixed height of 300, and the total box
                    // sits at or below its bottom edge. The bounds are printed if the check fails.
                    Assert.True(goods.Dock == System.Windows.Forms.DockStyle.None && goods.Height == 300 && total.Top >= goods.Bottom, goods.Bounds + " " + total.Bounds);
                    // 60 + 100 = 160, shown with three decimals.
                    Assert.Equal("160.000", total.Text);
                }

                var sent = new EmvSystemCommunicator { Mode = TraderApplicationMode.MessageSending, Source = batch, TargetType = batch.MessagesType };
                sent.Run();
                Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
                // Item names index from one, so the second manifest item's first document reads as
                // ManifestList.2.Documents.1 with goods item number 2.
                Assert.Contains("<Item name=\"ManifestList.2.Documents.1.GoodsItemNumber\">2</Item>", Encoding.UTF8.GetString(sent.Result.GeneratedXmlContents));
            });
        }

        [Fact]
        public void CertificateCheckRefusesAMissingOrUnknownSigningCertificate()
        {
            // With no signing certificate configured, Check fails with the
            // MdasSertifikatasNenurodytas message key.
            var check = new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.Check };
            check.Run();
            Assert.Equal("MdasSertifikatasNenurodytas", check.Exception?.Message);
            // A thumbprint that matches no stored certificate fails with MdasSertifikatasNerastas.
            var attach = new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.AttachByThumbprintFromStorage, ThumbprintToAttachFromStorage = "00" };
            attach.Run();
            Assert.Equal("MdasSertifikatasNerastas", attach.Exception?.Message);
            var parameters = new MdasParameters();
            parameters.Initialize();
            // Neither failure saves a certificate into the parameters.
            Assert.True(string.IsNullOrEmpty(parameters.SignCert));
        }

        [Fact]
        public void GeneratedCertificateIsIssuedByTheServiceAndSignedWith()
        {
            var parameters = new MdasParameters();
            parameters.Initialize();
            // The certificate service is reached on the gateway's port under /mdas.
            parameters.ServiceAddress = $"http://127.0.0.1:{port}/mdas";
            parameters.SaveParameters();
            // Without the trader's EORI the certificate authority has no holder to name.
            var refused = new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.Register };
            refused.Run();
            // Without a TIN, registration fails with a message naming the missing (CN).
            Assert.Contains("(CN)", refused.Exception?.Message);

            // Once the TIN is saved, registration issues a certificate whose subject is CN=
            // followed by the TIN.
            parameters.Tin = "LT100001234567";
            parameters.SaveParameters();
            var generated = new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.Register };
            generated.Run();
            Assert.False(generated.IsError, generated.Exception?.ToString());
            // The parameters are reloaded to read the SignCert thumbprint that registration
            // stored.
            var saved = new MdasParameters();
            saved.Initialize();
            var certificate = new MDASCertificate();
            certificate.SetThumbPrint(saved.SignCert);
            Assert.True(certificate.FindCertificateInStore());
            try
            {
                Assert.Equal("CN=LT100001234567", certificate.m_certificate.Subject);
                // Signing one byte with the private key and verifying it with the public key shows
                // that the stored certificate keeps its key.
                var signature = certificate.m_certificate.GetRSAPrivateKey().SignData(new byte[] { 1 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                Assert.True(certificate.m_certificate.GetRSAPublicKey().VerifyData(new byte[] { 1 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                var check = new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.Check };
                check.Run();
                Assert.False(check.IsError, check.Exception?.Message);
            }
            finally
            {
                // Removes the generated certificate from the current user's personal store, so
                // later tests start without it.
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(certificate.m_certificate);
                store.Close();
            }
        }

        [Fact]
        public void RefusedDeclarationsAndUnknownOnesAreMarkedAsErrors()
        {
            // An empty D001 type is refused. The error names D001, the log row is marked "E" and
            // no MRN is stored.
            var refused = Run(TraderApplicationMode.Send, NewBd(""));
            Assert.True(refused.Result.IsError);
            Assert.Contains("D001", refused.Result.Exception.Message);
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            Assert.Equal("E", log.claststat);
            Assert.Null(log.MRN);

            // A gateway that lost the registration refuses the state of the declaration.
            Assert.False(Run(TraderApplicationMode.Send, NewBd("EX")).Result.IsError);
            StopGateway();
            // With the gateway stopped, synchronization fails because nothing answers on the port.
            Assert.True(Run(TraderApplicationMode.Synchronize).Result.IsError);
            StartGateway();
            // The restarted process no longer knows the registration. Synchronization fails and
            // the one record it updates is left as not received.
            var lost = Run(TraderApplicationMode.Synchronize);
            Assert.True(lost.Result.IsError);
            Assert.False(Assert.Single(lost.Result.LastUpdated).lreceive);
        }
    
        [Fact]
        public void ArrivalIsSentUnderItsTransitMrnAndItsStateIsAskedByIt()
        {
            // The arrival is saved, then sent as it reads back from the database. Its csandkod
            // appears in the XML, and the log takes the arrival's MRN.
            var arrival = new ie07_1 { EnvironmentCore = environment, MRN = "26LT000000000000123", csandkod = "LTS1" };
            arrival.Save();
            var sent = Run(TraderApplicationMode.Send, arrival.LoadFromDatabaseClean());
            Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
            Assert.Contains("LTS1", Encoding.UTF8.GetString(sent.Result.GeneratedXmlContents));
            Assert.Equal("26LT000000000000123", Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList()).MRN);

            StopGateway();
            // After a restart the gateway has lost the arrival. Reconnecting for an MRN it never
            // had is no error, while reconnecting for the sent MRN fails.
            StartGateway();
            var other = Run(TraderApplicationMode.Reconnect, filter: new TraderMessagesFilter { Mrn = "26LT000000000000999" });
            Assert.False(other.Result.IsError);
            Assert.True(Run(TraderApplicationMode.Reconnect, filter: new TraderMessagesFilter { Mrn = "26LT000000000000123" }).Result.IsError);
        }

        [Fact]
        public void BapWizardMakesTheRequestFromTheSitesTemplateAndRegistersTheCertificateTheSiteIssues()
        {
            var sitePort = StandIns.FreePort();
            // The certificate site runs as a second process on its own free port. It is killed in
            // the finally block whatever the outcome.
            var site = StandIns.Start("BapSite", "bapsite.exe", sitePort, "");
            var shown = new List<string>();
            X509Certificate2 issued = null;
            try
            {
                UiThread.Run(() =>
                {
                    environment.AppSettings.BapAddress = "http://127.0.0.1:" + sitePort;
                    // As the EMV settings page opens it (Veiksmai > GeneruotiNauja).
                    var form = new RegisterBAPcertificateUiModelForm(CustomsSystemName.Emvartai);
                    form.Initialize(UiSystem.Instance.Factory, new MdasRepresentativeData());
                    var wizard = (CreateBAPcertificateUiModelController)form.Controller;
                    // The timer drives the modal wizard. step counts only the ticks on which the
                    // wizard itself is on top, so message boxes do not advance it.
                    var step = 0;
                    System.Windows.Forms.Form dialog = null;
                    var timer = new System.Windows.Forms.Timer { Interval = 300 };
                    timer.Tick += (sender, e) =>
                    {
                        // The last open form is the topmost. The first tick's form is taken as the
                        // wizard dialog.
                        var top = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                        dialog = dialog ?? top;
                        if (top != dialog)
                        {
                            // A message box over the wizard: its text is kept and it is closed.
                            shown.Add(string.Join(" ", Descendants(top).Select(control => control.Text)));
                            // Closing the box lets the click that opened it return.
                            top.Close();
                            return;
                        }
                        step++;
                        // The clicks run after the tick, so that the timer ticks again over the message boxes they open.
                        if (step == 1)
                            top.BeginInvoke(new Action(((System.Windows.Forms.Button)wizard.CreateCsrFileButton.NativeControl).PerformClick));
                        else if (step == 2)
                            top.BeginInvoke(new Action(() =>
                        {
                            // Step 2 fills the fields, creates the request, and uploads the file
                            // named in LinkTextBox to the site. It saves the returned certificate
                            // to a file, picks that file and presses Register.
                            wizard.NameTextBox.Value = "Jonas";
                            wizard.SurnameTextBox.Value = "Žukauskas";
                            wizard.EmailTextBox.Value = "jonas@imone.lt";
                            ((System.Windows.Forms.Button)wizard.CreateCsrFileButton.NativeControl).PerformClick();
                            // The user uploads request.csr on the BAP site and saves the certificate it gives back.
                            using (var client = new WebClient())
                                issued = new X509Certificate2(client.UploadFile($"http://127.0.0.1:{sitePort}/bap-cas-app/certificate", wizard.LinkTextBox.Text));
                            var crt = Path.Combine(home, "certnew.cer");
                            File.WriteAllBytes(crt, issued.RawData);
                            wizard.CertificatePicker.Text = crt;
                            ((System.Windows.Forms.Button)wizard.RegisterAndAttachCertificateButton.NativeControl).PerformClick();
                        }));
                        else
                        {
                            timer.Stop();
                            // Step 3 stops the timer and presses Issaugoti, which lets ShowDialog
                            // return.
                            dialog.BeginInvoke(new Action(Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Issaugoti").PerformClick));
                        }
                    };
                    timer.Start();
                    UiSystem.ShowDialog(() => form.GetControl());
                    timer.Dispose();
                });
                // The first captured message is the empty-name warning, and the last one reports
                // the successful registration.
                Assert.Contains("EnterNameAndSurname", shown.First());
                Assert.Contains("CertificateWasRegisteredSuccessfully", shown.Last());
                Assert.Contains("CN=Jonas Žukauskas", issued.Subject);
                Assert.Contains("jonas@imone.lt", issued.Subject);
                var parameters = new EmvParameters();
                parameters.Initialize();
                // Registration stores the issued certificate's thumbprint as the EMV signing
                // certificate.
                Assert.Equal(issued.Thumbprint, parameters.SignCert);
                // It holds the key its request kept (certreq -new): the EMV page lists it and it signs; the request is gone.
                var listed = new CertificatesUiModelPicker().Certificates.Single(item => item.Thumbprint == issued.Thumbprint);
                var signature = listed.GetRSAPrivateKey().SignData(new byte[] { 1, 2 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                Assert.True(issued.GetRSAPublicKey().VerifyData(new byte[] { 1, 2 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                var requests = new X509Store("REQUEST", StoreLocation.CurrentUser);
                requests.Open(OpenFlags.ReadOnly);
                // No pending request with the issued key's public key remains in the user's
                // REQUEST store.
                Assert.DoesNotContain(requests.Certificates.Cast<X509Certificate2>(), item => item.GetPublicKeyString() == issued.GetPublicKeyString());
                requests.Close();
                // A BD sent from then on reaches the gateway signed by it.
                var sent = Run(TraderApplicationMode.Send, NewBd("IM"));
                Assert.False(sent.Result.IsError, sent.Result.ExecuteLog);
                var answer = XElement.Load(Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList()).MessagesList.Single(message => message.cmessage == "Accepted").cfile);
                // The gateway's answer names the signer. It must be the issued certificate's
                // subject, so the BD was signed with it.
                Assert.Equal(issued.Subject, (string)answer.Attribute("signer"));
            }
            finally
            {
                site.Kill();
                if (issued != null)
                {
                    var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(issued);
                    store.Close();
                }
            }
        }

        [Fact]
        public void CertificateViewHasACloseButtonAndEscapeClosesIt()
        {
            // Writes a certificate for a representative with a name and password to view.cer,
            // which the view then opens.
            var generator = new X509CertificateGenerator { Source = new MdasRepresentativeData(), TargetFileName = Path.Combine(home, "view.cer") };
            generator.Source.Name.Value = "Jonas";
            generator.Source.Password.Value = "slaptas";
            generator.Run();
            var buttons = new List<string>();
            var closedByEscape = true;
            UiThread.Run(() =>
            {
                // As Perziureti of the EMV settings page shows it.
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                System.Windows.Forms.Form view = null;
                timer.Tick += (sender, e) =>
                {
                    // First tick: records the open view's button texts and sends Escape through
                    // the non-public ProcessDialogKey, as a key press would.
                    if (view == null)
                    {
                        view = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                        buttons.AddRange(Descendants(view).OfType<System.Windows.Forms.Button>().Select(button => button.Text));
                        typeof(System.Windows.Forms.Form).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(view, new object[] { System.Windows.Forms.Keys.Escape });
                        return;
                    }
                    // A second tick only happens if Escape left the view open. The flag is then
                    // cleared and the view closed, so ShowCertificate returns.
                    timer.Stop();
                    closedByEscape = false;
                    view.Close();
                };
                timer.Start();
                // Blocks until the view closes. The timer is disposed afterwards, so no further
                // tick runs once Escape has worked.
                new MDASCertificate { m_certificate = new X509Certificate2(generator.TargetFileName) }.ShowCertificate(IntPtr.Zero);
                timer.Dispose();
            });
            Assert.Equal(new[] { "Close" }, buttons);
            Assert.True(closedByEscape);
        }

        [Fact]
        public void ArrivalsScreenSendsItsArrivalAndUnloadingRemarksUnderItsMrnAndTakesTheirState()
        {
            // The MRN as the arrival's screen keeps it, the unloading marked finished.
            var arrival = new ie07_1 { EnvironmentCore = environment, cmrn = "26LT000000000000456", l44iskrpab = true };
            arrival.Save();
            UiThread.Run(() =>
            {
                // As the screen's buttons (MdasNtks > AtvykimoPranesimas, IskrovimoRezultatuPranesimas) send them.
                var controller = new IE07UiModelController(UiSystem.Instance.Factory, arrival);
                // IE07 is sent and completed first, then IE44, which gives their order by imessid.
                controller.SendIE07Message().Wait();
                controller.SendIE44Message(true).Wait();
            });
            var log = Assert.Single(OrmEntityRowCore.CreateList<TraderLog>(environment).ToList());
            Assert.Equal("26LT000000000000456", log.MRN);
            // Both outgoing messages sit in the one log row under the arrival's MRN. Their kind
            // attributes are CC007AType and then CC044AType.
            Assert.Equal(new[] { "CC007AType", "CC044AType" }, log.MessagesList.Where(message => message.cmessage == "sent").OrderBy(message => message.imessid)
                .Select(message => (string)XElement.Load(message.cfile).Attribute("kind")));
            // The refresh of its state (Atnaujinti) gives the arrival its record's state.
            log.UpdateAuthorizedTraderDocument();
            var stored = (ie07_1)arrival.LoadFromDatabaseClean();
            Assert.True(stored.lsend);
            Assert.Equal("Accepted", stored.cntksstat);
        }

        [Fact]
        public void RegistersListShowsAnArrivalOnceItsScreenHasSentIt()
        {
            UiThread.Run(() =>
            {
                // The register's list (IgaliotoGavejoRegistras) open while an arrival is sent from its screen.
                var list = new IE07ListUiModelDescriptor(args => null);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                // The list is opened before any arrival exists, so it starts empty.
                Assert.Empty(list.GridContents.Rows);
                var arrival = new ie07_1 { EnvironmentCore = environment, cmrn = "26LT000000000000789" };
                arrival.Save();
                new IE07UiModelController(UiSystem.Instance.Factory, arrival).SendIE07Message().Wait();
                // The list is filled after the send rather than during it. The message loop is
                // pumped for up to 100 × 50 ms (about five seconds) until a row appears.
                for (var i = 0; i < 100 && list.GridContents.Rows.Count == 0; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Single(list.GridContents.Rows);
            });
        }

        [Fact]
        public void RepresentativesOpenWithAnAdministratorCertificateKeepTheirAddressAndAreDeletedFromTheList()
        {
            // An administrator's certificate, made by the service as the EMV settings page makes it (GeneruotiNauja).
            var parameters = new MdasParameters();
            parameters.Initialize();
            parameters.IsActive = true;
            parameters.ServiceAddress = $"http://127.0.0.1:{port}/mdas";
            parameters.Tin = "LT100001234568";
            parameters.SaveParameters();
            // Registration stores a new signing certificate in the parameters, and the reload
            // picks up its thumbprint for the handlers below.
            new MdasCertificateChecker { Mode = MdasCertificateCheckerMode.Register }.Run();
            parameters.Initialize();
            // ShowCertificateStoreAction is a static hook. Its previous value is kept and put back
            // in the finally block, so the replacement never outlives this test.
            var shown = MDASCertificate.ShowCertificateStoreAction;
            X509Certificate2 chosen = null;
            try
            {
                UiThread.Run(() =>
                {
                    var factory = (global::Fendezo.Muitine.Emv.EmvModuleFactory)environment.EmvModule.Factory;
                    Func<System.Windows.Forms.Form> list = () => System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().SingleOrDefault(form => form.Text == "Atstovai");
                    // A cancelled choice opens nothing (MdfPpm > MdasAtstovai).
                    MDASCertificate.ShowCertificateStoreAction = (args, certificates, certificate, caption) => chosen = certificates.Cast<X509Certificate2>().Single(item => item.Thumbprint == parameters.SignCert);
                    factory.ShowRepresentatives();
                    Assert.Null(list());
                    // Handing the found certificate back through SourceObject counts as a choice,
                    // so the list form opens.
                    MDASCertificate.ShowCertificateStoreAction = (args, certificates, certificate, caption) => args.SourceObject = chosen;
                    factory.ShowRepresentatives();
                    // Naujas in the list, the form filled and saved (Issaugoti).
                    var descriptor = (global::Fendezo.Klevas.Core.Controls.UiModelBaseListDescriptor)typeof(global::Fendezo.Muitine.Core.Controls.DataListUiModelForm<MdasRepresentativeData>)
                        .GetProperty("ListDescriptor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(((global::Fendezo.Klevas.Core.Controls.IUiForm)WinFormsWrappers.Get(list())).Model);
                    // Opens the edit form for a new record as the topmost form, whose controller's
                    // data source is filled below.
                    descriptor.OnNewRecord(null, null);
                    var edit = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                    var representative = ((RepresentativeUiModelController)((global::Fendezo.Klevas.Core.Controls.UiModelForm)((global::Fendezo.Klevas.Core.Controls.IUiForm)WinFormsWrappers.Get(edit)).Model).Controller).DataSource;
                    representative.Rin.Value = "39001010001";
                    representative.Name.Value = "Jonas";
                    representative.Address.City.Value = "Vilnius";
                    Descendants(edit).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Issaugoti").PerformClick();
                    // Saving closes the edit form. The loop pumps messages for up to about five
                    // seconds until the form is disposed.
                    for (var i = 0; i < 100 && !edit.IsDisposed; i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    var stored = Assert.Single(OrmEntityRowCore.CreateList<MdasRepresentativeData>(environment).ToList());
                    Assert.Equal(new[] { "39001010001", "Jonas", "Vilnius" }, new[] { stored.Rin.Value, stored.Name.Value, stored.Address.City.Value });

                    // Pasalinti of the row, answered Taip, deletes it from the table too.
                    var timer = new System.Windows.Forms.Timer { Interval = 300 };
                    // Pasalinti opens a modal confirmation. The tick, after the click has opened
                    // it, presses "&Taip" on that topmost box.
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        Descendants(System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last()).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "&Taip").PerformClick();
                    };
                    timer.Start();
                    Descendants(list()).OfType<System.Windows.Forms.ToolStrip>().SelectMany(strip => strip.Items.OfType<System.Windows.Forms.ToolStripItem>()).Single(item => item.Text == "Pasalinti").PerformClick();
                    timer.Dispose();
                    // Deletion removes the row from the grid. The assertion after the finally
                    // block checks that it is gone from the table as well.
                    Assert.Empty(descriptor.GridContents.Rows);
                    list().Close();
                });
            }
            finally
            {
                MDASCertificate.ShowCertificateStoreAction = shown;
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                // Removes the certificate that registration put in the personal store.
                store.Remove(chosen);
                store.Close();
            }
            Assert.Empty(OrmEntityRowCore.CreateList<MdasRepresentativeData>(environment).ToList());
        }

        /// <summary>
        /// Yields the control itself, then each child subtree recursively, depth first. Forms are
        /// searched this way for buttons, tool strips and message texts.
        /// </summary>
        private static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(Descendants));
        }
    }
}
