/*
 * Integration tests that drive the customs application end to end on the test's own database.
 * Every test runs inside Connected, which starts the application on the UI thread, signs in
 * without a password and hands the connected environment to the test body. Helpers build shipments
 * from a head and its saved goods lines, reread them by Id, open stored declarations by their D07
 * number and run single external order operations. Tests that talk to SVS or to the order service
 * start a local server process on a free port, with a folder under home as its data, and point a
 * warehouse or the CCloud API URL at it. A finally block always kills that process, so it is
 * stopped even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.IO;
using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Muitine.Core.Reports;
using MiniExcelLibs;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Dtar;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.Warehouse;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Dtar
{
    /// <summary>
    /// DTAR registers and the external order service behind a passed licence check with their
    /// signatures, on a database of the test's own: the arrival of a shipment, the declarations
    /// made from its goods lines, and the declarations of an order.
    /// </summary>
    public class DtarShipmentTests : TestDatabase
    {
        /// <summary>
        /// Passes "integ" to the TestDatabase base class, whose code decides what that name
        /// selects.
        /// </summary>
        public DtarShipmentTests() : base("integ")
        {
        }

        /// <summary>
        /// Everything a test does, including creating controls, runs inside this callback on the UI
        /// thread. The assertion on DtarModule.IsActive stops the test early when the module did
        /// not come up, instead of letting it fail later in an unrelated call.
        /// </summary>
        private void Connected(Action<MuitineEnvironment> test)
        {
            UiThread.Run(() =>
            {
                // The splash screen is turned off so nothing waits on it before the test body
                // runs.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01" };
                // Password-free mode with the code "5CAN" lets ConnectUser below be called with a
                // null password.
                runner.SetWithoutPasswordMode("5CAN");
                var environment = ConnectUser(runner, password: null);
                Assert.True(environment.DtarModule.IsActive);
                test(environment);
            });
        }

        /// <summary>
        /// A shipment as its screen saves it, with goods lines (declaration sequence, code, value).
        /// </summary>
        private static DtarHead Shipment(MuitineEnvironment environment, string reference, params (int declaration, string code, decimal value)[] lines)
        {
            // The head is prepared as the edit screen prepares it and is archived before any line
            // is saved, so every line refers to a head that is already stored.
            var head = new DtarHead();
            head.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DtarHead, Mode = DocumentEngineMode.New }, true);
            head.ReferenceUCR.Value = reference;
            head.ToArchive();
            foreach (var line in lines)
            {
                // Each line gets a fresh Guid as its Id. SequenceNumber is the 1-based position in
                // lines, so three lines get 1, 2 and 3 whatever their declaration sequence is. All
                // lines use EUR.
                var detail = OrmEntityRowCore.CreateRecordByIdentity<DtarDetail>(environment, null);
                detail.Id = Guid.NewGuid().ToString();
                detail.HeadId = head.Id;
                // Array.IndexOf returns the first tuple equal to line, so two identical tuples
                // would both get the first one's number.
                detail.SequenceNumber = Array.IndexOf(lines, line) + 1;
                detail.DeclarationSequence = line.declaration;
                detail.CommodityCode = line.code;
                detail.InvoiceValue = line.value;
                detail.Currency = "EUR";
                detail.Save();
            }
            return head;
        }

        /// <summary>
        /// Reads a fresh copy of the head by Id, so assertions see what was stored rather than the
        /// object a test still holds in memory.
        /// </summary>
        private static DtarHead Read(MuitineEnvironment environment, DtarHead head) =>
            new OrmEntityRow().GetRecordByIdentity<DtarHead>(environment, head.Id);

        /// <summary>
        /// Opens a stored declaration read-only by its D07 value and fails the test if PrepareData
        /// reports that it could not be loaded.
        /// </summary>
        private static BDDocument Bd(string d07)
        {
            var bd = new BDDocument();
            Assert.True(bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Identity = d07, Mode = DocumentEngineMode.Read }, true));
            return bd;
        }

        [Fact]
        public void ArrivalIsRegisteredForTheConfirmedShipmentOnlyAndNotWhenCanceled()
        {
            Connected(environment =>
            {
                // Two shipments are archived so the test can show that only the one whose
                // reference matches the arrival data gets registered.
                var first = Shipment(environment, "UCR-1");
                var second = Shipment(environment, "UCR-2");
                var data = new DtarArrivalShipmentData { ReferenceUCR = "UCR-1" };
                var registrator = new DtarArrivalRegistrator(environment, data);
                // Cancelling the edit request that the registrator raises leaves the run
                // uncompleted and the shipment unregistered.
                registrator.ShipmentDataEditRequest += args => args.Cancel = true;
                registrator.Run();
                Assert.False(registrator.IsCompleted);
                Assert.False(Read(environment, first).IsRegistered);

                // A new registrator is used, so the only handler attached is the one that lets the
                // edit go on.
                registrator = new DtarArrivalRegistrator(environment, data);
                registrator.ShipmentDataEditRequest += args => args.Cancel = false;
                registrator.Run();
                Assert.True(registrator.IsCompleted);
                Assert.True(Read(environment, first).IsRegistered);
                // RegistrationDate must equal DateTime.Today, which is the date part only.
                Assert.Equal(DateTime.Today, Read(environment, first).RegistrationDate.Value);
                Assert.False(Read(environment, second).IsRegistered);
            });
        }

        [Fact]
        public void AnOpenShipmentsListShowsTheShipmentRegisteredAfterItsArrival()
        {
            Connected(environment =>
            {
                Shipment(environment, "UCR-4");
                // The archive list and its control are built before the arrival is registered, so
                // the assertion shows that an open list picks up the change.
                var list = new DtarHeadArchiveListUiModelDescriptor(null);
                list.Initialize(UiSystem.Instance.Factory);
                using ((IDisposable)list.GetControl())
                {
                    new DtarArrivalRegistrator(environment, new DtarArrivalShipmentData { ReferenceUCR = "UCR-4" }).Run();
                    // DoEvents lets the grid handle pending messages on this UI thread before its
                    // single row is read.
                    System.Windows.Forms.Application.DoEvents();
                    // The grid row's Data is a DataRow, and its ISREGISTERED column is compared
                    // with a boxed true.
                    Assert.Equal(true, ((DataRow)list.GridContents.Rows.Single().Data)["ISREGISTERED"]);
                }
            });
        }

        [Fact]
        public void TheRegisterOffersNoNewRowItCannotMake()
        {
            Connected(environment =>
            {
                var list = new DtarDetailListUiModelDescriptor();
                list.Initialize(UiSystem.Instance.Factory);
                using ((IDisposable)list.GetControl())
                {
                    // Collects the whole native control tree: the list grows while the loop walks
                    // it, so every nested child is appended and visited later.
                    var controls = new List<System.Windows.Forms.Control> { (System.Windows.Forms.Control)list.GetControl().NativeControl };
                    for (var i = 0; i < controls.Count; i++)
                        controls.AddRange(controls[i].Controls.Cast<System.Windows.Forms.Control>());
                    // Only button captions are compared. The test passes when a "Veiksmai" button
                    // is present and no "Naujas" button exists anywhere in the tree.
                    var buttons = controls.OfType<System.Windows.Forms.Button>().Select(button => button.Text).ToList();
                    Assert.Contains("Veiksmai", buttons);
                    Assert.DoesNotContain("Naujas", buttons);
                }
            });
        }

        [Fact]
        public void ANewShipmentSavedInItsHeaderIsSavedToItsArchiveOnce()
        {
            Connected(environment =>
            {
                var head = new DtarHead();
                head.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DtarHead, Mode = DocumentEngineMode.New }, true);
                // LoadFromDatabaseClean gives a separate copy. The copy is saved with the
                // reference, FillFrom brings it back into head, and then head is archived.
                var copy = (DtarHead)head.LoadFromDatabaseClean();
                copy.ReferenceUCR.Value = "UCR-9";
                copy.Save();
                head.FillFrom(copy, true);
                head.ToArchive();
                // The stored record must still carry the reference after the archive write that
                // follows the header save.
                Assert.Equal("UCR-9", Read(environment, head).ReferenceUCR.Value);
            });
        }

        [Fact]
        public void ANewShipmentSavedToItsArchiveIsThenSavedInItsHeaderOnce()
        {
            Connected(environment =>
            {
                var head = new DtarHead();
                head.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DtarHead, Mode = DocumentEngineMode.New }, true);
                // The header editor works on head itself, through its controller.
                var header = new DtarHeadViewerEditorUiModelUserControl(new DtarHeadUiModelController(UiSystem.Instance.Factory, head));
                header.Initialize(UiSystem.Instance.Factory);
                using ((IDisposable)header.GetControl())
                {
                    // Wait pumps messages instead of blocking, because this code runs on the UI
                    // thread that the task may need.
                    Wait(header.PerformEditMode());
                    // The head is archived while the editor is open, so the switch to view mode
                    // saves over a record that is already archived.
                    head.ToArchive();
                    header.EditableRow.ReferenceUCR.Value = "UCR-8";
                    Wait(header.PerformViewMode(false));
                    Assert.True(header.IsViewMode);
                    // Reading back from the database shows that the editor's change was saved.
                    Assert.Equal("UCR-8", Read(environment, head).ReferenceUCR.Value);
                }
            });
        }

        /// <summary>
        /// Pumps Windows messages until the task finishes. GetResult then rethrows any exception
        /// the task ended with, not wrapped in an AggregateException, so a failed mode change fails
        /// the test.
        /// </summary>
        private static void Wait(System.Threading.Tasks.Task task)
        {
            while (!task.IsCompleted)
                System.Windows.Forms.Application.DoEvents();
            task.GetAwaiter().GetResult();
        }

        [Fact]
        public void EachDeclarationOfAShipmentBecomesADeclarationWithItsLines()
        {
            Connected(environment =>
            {
                var head = Shipment(environment, "UCR-3", (1, "0101210000", 10m), (2, "0201100000", 5m), (1, "8471300000", 7m));
                // FullDocument mode is run on a head freshly read from the database.
                var creator = new DtarBdDocumentCreator(environment, null) { Source = Read(environment, head), Mode = DtarBdDocumentCreatorMode.FullDocument };
                creator.Run();
                Assert.True(creator.IsCompleted);

                var source = Read(environment, head);
                // ReloadReferences fills Declarations and their Details from what the creator
                // stored.
                source.ReloadReferences();
                Assert.Equal(2, source.Declarations.Count);
                var first = Bd(source.Declarations[0].D07);
                Assert.Equal(new[] { "0101210000", "8471300000" }, first.Goods.Select(good => good.D33.D33.Value));
                Assert.Equal(new[] { 1, 2 }, first.Goods.Select(good => good.D321.Value));
                // D22B is the sum of the declaration's invoice values: 10 + 7 = 17.
                Assert.Equal(17m, first.Header.D22.D22B.Value);
                Assert.Equal(new[] { "0201100000" }, Bd(source.Declarations[1].D07).Goods.Select(good => good.D33.D33.Value));
                var third = source.Declarations[0].Details[1];
                Assert.Equal((3, 2, source.Declarations[0].Id), (third.SequenceNumber, third.D321, third.DeclarationId));

                // A line changed after saving the shipment is written into its declaration; one
                // declaration replaced by a new one gets another number, the other keeps its own.
                var line = new OrmEntityRow().GetList<DtarDetail>(environment, new Expression().Eq(nameof(DtarDetail.HeadId), head.Id)).Single(item => item.SequenceNumber == 2);
                line.CommodityCode = "0202100000";
                line.Save();
                new DtarBdDocumentCreator(environment, null) { Source = Read(environment, head), Mode = DtarBdDocumentCreatorMode.CreateBdFolder }.Run();
                Assert.Equal(new[] { "0202100000" }, Bd(source.Declarations[1].D07).Goods.Select(good => good.D33.D33.Value));

                // NewByOldDocument with DeclarationsList {2} replaces only declaration sequence 2.
                // The comparisons use source, which was read before this run.
                new DtarBdDocumentCreator(environment, null) { Source = Read(environment, head), Mode = DtarBdDocumentCreatorMode.NewByOldDocument, DeclarationsList = new[] { 2 }.ToList() }.Run();
                var replaced = Read(environment, head);
                replaced.ReloadReferences();
                Assert.Equal(source.Declarations[0].D07, replaced.Declarations[0].D07);
                Assert.NotEqual(source.Declarations[1].D07, replaced.Declarations[1].D07);
            });
        }

        [Fact]
        public void ADeclarationIsForTheWarehouseWhoseCodeItsBox49Holds()
        {
            Connected(environment =>
            {
                // Two warehouses are saved, and only LTA002 is marked as an SVS warehouse.
                foreach (var (code, svs) in new[] { ("LTA001", false), ("LTA002", true) })
                {
                    var warehouse = OrmEntityRowCore.CreateRecordByIdentity<MsWarehouses>(environment, null);
                    warehouse.WarehouseCode.Value = code;
                    warehouse.IsSVSWarehouse.Value = svs;
                    warehouse.Save();
                }
                // The warehouse cache is cleared so that lookups see the rows just saved.
                MsWarehouses.ClearCache();
                var bd = new BDDocument();
                bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New }, true);
                // Before D49K is set, Warehouse is null.
                Assert.Null(bd.Warehouse);
                bd.Header.D49.D49K.Value = "LTA002";
                // Warehouse follows D49K each time it is read. LTA002 finds the SVS warehouse, and
                // a code with no saved warehouse gives null again.
                Assert.True(bd.Warehouse.IsSVSWarehouse.Value);
                bd.Header.D49.D49K.Value = "LTA009";
                Assert.Null(bd.Warehouse);
            });
        }

        [Fact]
        public void ADeclarationIsSentToTheSvsServiceOfItsWarehouse()
        {
            // The server gets a free port and the svs folder under home as its data. The path is
            // quoted so that spaces in it survive the command line.
            var port = StandIns.FreePort();
            var service = StandIns.Start("SvsServer", "svsserver.exe", port, "\"" + Path.Combine(home, "svs") + "\"");
            // The finally block kills the server process even when an assertion inside fails.
            try
            {
                Connected(environment =>
                {
                    // The warehouse points at the local server, and LTA002 is the code that the
                    // declaration's D49K will name.
                    var warehouse = OrmEntityRowCore.CreateRecordByIdentity<MsWarehouses>(environment, null);
                    warehouse.WarehouseCode.Value = "LTA002";
                    warehouse.IsSVSWarehouse.Value = true;
                    warehouse.SVSHost.Value = "127.0.0.1";
                    warehouse.SVSPort.Value = port;
                    warehouse.SVSDatabase.Value = "svs";
                    warehouse.SVSUserName.Value = "sandelis";
                    warehouse.Save();
                    MsWarehouses.ClearCache();
                    var bd = new BDDocument();
                    // The SvsType "Storage" is what the server later records as DeclarationKind.
                    bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, SvsType = "Storage", Mode = DocumentEngineMode.New }, true);
                    bd.Header.D49.D49K.Value = "LTA002";
                    bd.Goods[0].D33.D33.Value = "0101210000";
                    bd.Goods[0].D35.Value = 12.5m;
                    bd.ToArchive();
                    // The SVS client factory comes from the application's service registry. The as
                    // cast gives null if the registered service has another type.
                    var factory = global::Fendezo.Klevas.FendezoApplication.Services.GetService(typeof(ISvsClientFactory)) as ISvsClientFactory;
                    // ThrowsException false makes the runner report a failure through IsError
                    // instead of throwing. The second half of the test relies on this.
                    var runner = new SvsOperationsRunner(factory) { Operation = SvsOperation.Export, Document = bd, SvsDocumentKind = bd.SvsDocumentKind, ThrowsException = false };
                    runner.Run();
                    Assert.False(runner.IsError);
                    Assert.True(bd.IsMadeSVSSoftware);
                    // The server wrote the received document to svs/svs/1.json under home, and the
                    // test parses it back.
                    var sent = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(home, "svs", "svs", "1.json")));
                    // The head carries the SvsType, the declaration's D07 as CargoReference and
                    // the D49K warehouse code. D35 is sent as Brutto.
                    Assert.Equal(("Storage", bd.Header.D07.D07.Value, "LTA002"), ((string)sent["Head"]["DeclarationKind"], (string)sent["Head"]["CargoReference"], (string)sent["Head"]["WarehouseCode"]));
                    Assert.Equal(("0101210000", 12.5m), ((string)sent["Details"][0]["CommodityCode"], (decimal)sent["Details"][0]["Brutto"]));

                    // A warehouse whose SVS service doesn't answer leaves the declaration unsent.
                    warehouse.SVSPort.Value = StandIns.FreePort();
                    // The warehouse is saved with a port nothing listens on, and the cache is
                    // cleared so the runner uses the new port.
                    warehouse.Save();
                    MsWarehouses.ClearCache();
                    // The flag is reset so that its false value after the failed send shows the
                    // runner left it unset.
                    bd.IsMadeSVSSoftware = false;
                    runner = new SvsOperationsRunner(factory) { Operation = SvsOperation.Export, Document = bd, ThrowsException = false };
                    runner.Run();
                    Assert.True(runner.IsError);
                    Assert.False(bd.IsMadeSVSSoftware);
                });
            }
            finally
            {
                service.Kill();
            }
        }

        /// <summary>
        /// Builds a runner for one external order operation with a descriptor holding pin, lets the
        /// caller set more through set before Run, and returns the runner so callers can read
        /// IsError or the filled Source.
        /// </summary>
        private static ExternalOrderOperationsRunner Order(MuitineEnvironment environment, ExternalOrderOperationMode mode, string pin, Action<ExternalOrderOperationsRunner> set = null)
        {
            var runner = new ExternalOrderOperationsRunner(environment) { Mode = mode, Source = new ExternalOrderDescriptor { Pin = pin }, ThrowsException = false };
            set?.Invoke(runner);
            runner.Run();
            return runner;
        }

        [Fact]
        public void AnOrderListsTheDeclarationsSentUnderItsPinAndGivesNewOnesFromThem()
        {
            var port = StandIns.FreePort();
            var service = StandIns.Start("ExternalOrderServer", "externalorderserver.exe", port, "\"" + Path.Combine(home, "orders") + "\"");
            try
            {
                Connected(environment =>
                {
                    Assert.True(environment.ExternalOrderModule.IsActive);
                    // The internet page's default, CCloud, lets the user assign a BD's PIN.
                    Assert.NotNull(global::Fendezo.Muitine.Core.Menu.MenuDescriptor.Create(UiSystem.Instance.Factory).Find("MdfPpm.PriskirtiPin"));
                    // Every order call below goes to the local server through this CCloud API URL.
                    environment.CoreModule.PAR_CCLOUDAPIURL.Value = $"http://127.0.0.1:{port}/";
                    var bd = new BDDocument();
                    bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New }, true);
                    bd.Goods[0].D33.D33.Value = "0101210000";
                    bd.ToArchive();
                    // Sending a declaration that has no PIN yet fails.
                    Assert.True(Order(environment, ExternalOrderOperationMode.SendBdDocument, null, runner => runner.Document = bd).IsError);

                    // A PIN no order has is refused; a confirmed PIN of an order is the declaration's.
                    Assert.True(Order(environment, ExternalOrderOperationMode.Receive, "1234").IsError);
                    Assert.True(Order(environment, ExternalOrderOperationMode.AssignPin, "1234", runner => runner.Document = bd).IsError);
                    // Creating the folder 1234 under the server's orders folder is what makes that
                    // PIN known to the server, so assigning can succeed afterwards.
                    Directory.CreateDirectory(Path.Combine(home, "orders", "1234"));
                    // The assign form is cancelled, so the stored declaration, reread by its D07,
                    // still has no PIN.
                    Order(environment, ExternalOrderOperationMode.AssignPin, "1234", runner => { runner.Document = bd; runner.AssignPINformCaller += (sender, args) => args.Cancel = true; });
                    Assert.Null(Bd(bd.Header.D07.D07.Value).Header.CCCloudPin.Value);
                    // With no handler attached, the assignment goes through and is saved with the
                    // declaration.
                    Assert.False(Order(environment, ExternalOrderOperationMode.AssignPin, "1234", runner => runner.Document = bd).IsError);
                    Assert.Equal("1234", Bd(bd.Header.D07.D07.Value).Header.CCCloudPin.Value);

                    Assert.False(Order(environment, ExternalOrderOperationMode.SendBdDocument, null, runner => runner.Document = bd).IsError);
                    // Once the declaration is sent, receiving 1234 loads the order with exactly
                    // this declaration, whose Lrn equals its D07.
                    var order = Order(environment, ExternalOrderOperationMode.Receive, "1234").Source;
                    Assert.True(order.IsLoaded);
                    Assert.Equal(bd.Header.D07.D07.Value, order.Documents.Single().Lrn);

                    // Open writes the order's declaration as XML and opens it as its PMF file.
                    var file = Path.Combine(home, "order.xml");
                    // The XML is written to order.xml under home and handed to PackageManager as
                    // its PMF file, in MDF mode.
                    using (var writer = System.Xml.XmlWriter.Create(file))
                        order.Documents.Single().XmlData.Serialize(writer);
                    var item = new PackageManager(new MuitineDocumentEditArgs { DocumentLocation = MuitineDocumentLocation.CustomsDocumentArchive, Identity = order.Documents.Single().XmlData.Identity, PmfFile = file, Mode = DocumentEngineMode.MDF }).Documents[0];
                    // PrepareData(null) loads the file, and the opened declaration keeps the code
                    // and the D07.
                    Assert.True(item.PrepareData(null));
                    var opened = (BDDocument)item.DataSource;
                    Assert.Equal(("0101210000", bd.Header.D07.D07.Value), (opened.Goods.Single().D33.D33.Value, opened.Header.D07.D07.Value));
                    // Declare with the order's documents gives a new declaration that carries the
                    // PIN 1234.
                    var created = Order(environment, ExternalOrderOperationMode.Declare, "1234", runner => runner.LrnList = order.Documents).Source.BD;
                    Assert.Equal(("0101210000", "1234"), (created.Goods.Single().D33.D33.Value, created.Header.CCCloudPin.Value));
                    Assert.True(created.IsNew);

                    // The form's order takes the received one into the list its grid shows, and
                    // opens the new declaration given by its source alone.
                    var shown = new ExternalOrderDescriptor();
                    // The list is captured before FillFrom to show that FillFrom fills the
                    // existing collection in place rather than replacing it.
                    var list = shown.Documents;
                    shown.FillFrom(order);
                    Assert.True(shown.IsLoaded);
                    Assert.Same(list, shown.Documents);
                    Assert.Single(list);
                    // Edit mode with only a nested Source that carries the declaration opens it
                    // without a location or an identity.
                    var package = new PackageManager(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Source = new MuitineDocumentEditArgs { DocumentKind = created.DocumentKind, DataSource = created } });
                    Assert.IsType<BDDocument>(package.Documents[0].DataSource);
                });
            }
            finally
            {
                service.Kill();
            }
        }

        [Fact]
        public void ADeclarationOrConsignmentBySvsTakesTheLinesPickedFromTheSvsServiceOfTheCurrentWarehouse()
        {
            var port = StandIns.FreePort();
            // Two documents are written before the server starts. Document 1 is a storage document
            // with two lines and the country DE, and document 2 is a release whose lines name line
            // ids 1 and 99.
            Directory.CreateDirectory(Path.Combine(home, "svs", "svs"));
            File.WriteAllText(Path.Combine(home, "svs", "svs", "1.json"), "{\"Head\":{\"SvsDocumentId\":1,\"DeclarationKind\":\"Storage\",\"Country\":\"DE\"},"
                + "\"Details\":[{\"CommodityCode\":\"0101210000\",\"Brutto\":5},{\"CommodityCode\":\"8471300000\",\"Brutto\":7.5}]}");
            File.WriteAllText(Path.Combine(home, "svs", "svs", "2.json"), "{\"Head\":{\"SvsDocumentId\":2,\"DeclarationKind\":\"Release\"},"
                + "\"Details\":[{\"MstStorageLineId\":\"1\",\"MainQuantity\":{\"Amount\":2}},{\"MstStorageLineId\":\"99\"}]}");
            var service = StandIns.Start("SvsServer", "svsserver.exe", port, "\"" + Path.Combine(home, "svs") + "\"");
            try
            {
                Connected(environment =>
                {
                    var warehouse = OrmEntityRowCore.CreateRecordByIdentity<MsWarehouses>(environment, null);
                    warehouse.WarehouseCode.Value = "LTA002";
                    warehouse.SVSHost.Value = "127.0.0.1";
                    warehouse.SVSPort.Value = port;
                    warehouse.SVSDatabase.Value = "svs";
                    warehouse.SVSUserName.Value = "sandelis";
                    warehouse.Save();
                    // The warehouse is made current while IsSVSWarehouse is still unset, which is
                    // the case the next assertion covers.
                    environment.WarehouseModule.CurrentWarehouse = warehouse;
                    var args = new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, SvsType = "Storage", Mode = DocumentEngineMode.New };
                    // A current warehouse without an SVS connection gives no declaration by SVS.
                    Assert.Throws<SvsOperationException>(() => new BDDocument().PrepareData(args));

                    warehouse.IsSVSWarehouse.Value = true;
                    var bd = new BDDocument();
                    // The header handler asserts that only document 1 is offered for SvsType
                    // Storage, so the release document 2 is not in the list.
                    bd.SvsHeadersPickRequest += heads => Assert.Equal(1, heads.SvsHead.Single().SvsDocumentId);
                    // Dropping the first line leaves only 8471300000 with Brutto 7.5, which
                    // becomes goods item 1.
                    bd.SvsLinesPickRequest += lines => lines.SvsDetail = lines.SvsDetail.Skip(1).ToList();
                    Assert.True(bd.PrepareData(args));
                    Assert.Equal(("8471300000", 7.5m, 1), (bd.Goods.Single().D33.D33.Value, bd.Goods.Single().D35.Value, bd.Goods.Single().D321.Value));
                    // D49K takes the current warehouse's code, and D15A takes the head's Country.
                    Assert.Equal(("LTA002", "DE", true), (bd.Header.D49.D49K.Value, bd.Header.D15.D15A.Value, bd.IsMadeSVSSoftware));

                    // A storage consignment by SVS lists the documents of every kind and keeps the lines picked.
                    var head = new MsStorageHead();
                    // The handlers narrow the list to document 1 and its first line, 0101210000
                    // with Brutto 5.
                    head.SvsHeadersPickRequest += heads => heads.SvsHead = heads.SvsHead.Where(item => item.SvsDocumentId == 1).ToList();
                    head.SvsLinesPickRequest += lines => lines.SvsDetail = lines.SvsDetail.Take(1).ToList();
                    Assert.True(head.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.StorageControlBD, Mode = DocumentEngineMode.Insert }));
                    // The stored line is found by HeadId, using the property name from MsDetail.
                    var stored = new OrmEntityRow().GetList<MsStorageDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), head.Id)).Single();
                    Assert.Equal(("0101210000", 5m, true), (stored.CommodityCode.Value, stored.Brutto, head.IsMadeSVSSoftware));

                    // A release by SVS releases the confirmed stored lines its lines name.
                    stored.IsConfirmed.Value = true;
                    // The stored line is confirmed and saved before the release is prepared.
                    stored.Save();
                    var release = new MsReleaseHead();
                    release.SvsHeadersPickRequest += heads => heads.SvsHead = heads.SvsHead.Where(item => item.SvsDocumentId == 2).ToList();
                    // Document 2 names line ids 1 and 99. Exactly one release detail is stored: it
                    // points at the confirmed line and takes amount 2 from MainQuantity.
                    Assert.True(release.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.ReleaseControlBD, Mode = DocumentEngineMode.Insert }));
                    var released = new OrmEntityRow().GetList<MsReleaseDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), release.Id)).Single();
                    Assert.Equal((stored.Id, 2m), (released.StorageId, released.Amount));
                });
            }
            finally
            {
                service.Kill();
            }
        }

        [Fact]
        public void TheRegistersReportWritesTheShipmentsIntoItsExcelFile()
        {
            Connected(environment =>
            {
                // Walks up from the test binaries to the folder that holds Muitine.sln, so the
                // report XML files are taken from the source tree.
                var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(root.FullName, "Muitine.sln"))) root = root.Parent;
                Directory.CreateDirectory(environment.SystemReportsDirectory);
                // Every shipped report XML is copied into the environment's system reports folder,
                // which is created first.
                foreach (var file in Directory.GetFiles(Path.Combine(root.FullName, "002_Muitine", "SYSTEM", "reports"), "*.xml"))
                    File.Copy(file, Path.Combine(environment.SystemReportsDirectory, Path.GetFileName(file)));
                // Connected before the check's signatures were left, the DTAR queries are made known as a licensed start does.
                foreach (var query in environment.DtarModule.Factory.GetQueryTemplatesList())
                    QueryManagerCore.Instance.RegisterTemplate(query);
                // Two shipments give the report two rows to write.
                Shipment(environment, "UCR-1");
                Shipment(environment, "UCR-2");

                // The register's reports menu offers the DTAR reports only; the one shipped is run as its window runs it.
                var offered = (List<QueryReportEngine>)typeof(DtarDetailListUiModelDescriptor).GetMethod("GetReportsList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new DtarDetailListUiModelDescriptor(), null);
                var form = new QueryReportRunUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, QueryReportEngine.FromXml(offered.Single().FileName));
                var template = Path.Combine(home, "siuntos.template.xlsx");
                var output = Path.Combine(home, "siuntos.xlsx");
                // The report's template is held as Base64 in TemplateData. It is written to a file
                // because DocumentGenerator takes a template path.
                File.WriteAllBytes(template, Convert.FromBase64String(form.Report.TemplateData));
                DocumentGenerator.Generate(form.GetReportData(), template, output);

                // MiniExcel reads the output with its first row as headers, so each row is a
                // dictionary keyed by column name.
                var rows = MiniExcel.Query(output, useHeaderRow: true).Cast<IDictionary<string, object>>();
                // The references are sorted before comparing, so the row order in the file does
                // not matter.
                Assert.Equal(new[] { "UCR-1", "UCR-2" }, rows.Select(row => (string)row["REFERENCEUCR"]).OrderBy(ucr => ucr));
            });
        }
    }
}
