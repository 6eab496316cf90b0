/*
 * Exercises the warehouse side of the application against a database of the test's own. Storage
 * consignments become stock once confirmed, releases lower the balances of the stored lines they
 * point at, and reports, DBF exports, old-data imports and schema conversions read or reshape that
 * stock. Connected wraps every test except the import's file setup: on the UI thread it connects
 * user 01, saves an active warehouse, makes it current and hands it to the test. NewStorage,
 * Release and Lines give most tests the same order of steps: create, confirm, release, then read
 * rows back from the database. The UI tests drive WinForms grids through protected methods found
 * by reflection, and they poll the open forms because windows only appear while messages are
 * pumped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Application.DataDispatcher;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Warehouse.Print;
using Fendezo.Muitine.Warehouse.Print.Circulation;
using Fendezo.Muitine.Warehouse.Runners;
using Fendezo.Muitine.Warehouse.UIModelDescriptors.Storages;
using Fendezo.Muitine.Customs.Bd;
using MiniExcelLibs;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Dbf;
using Muitine.Tests.Application;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Xunit;

namespace Muitine.Tests.Warehouse
{
    /// <summary>
    /// The customs warehouse behind a passed licence check with its signatures, on a database of
    /// the test's own: storage and release consignments as their forms confirm them, the stock
    /// they leave, the expired storage warning, lines from a declaration and their taxes.
    /// </summary>
    public class WarehouseStockTests : TestDatabase
    {
        public WarehouseStockTests() : base("ware")
        {
        }

        /// <summary>
        /// Connects user 01 behind a passed check and runs the test with a current warehouse.
        /// </summary>
        private void Connected(Action<MuitineEnvironment, MsWarehouses> test)
        {
            // WinForms ties forms and grids to the thread that creates them, and many tests open
            // some, so every test body runs inside UiThread.Run.
            UiThread.Run(() =>
            {
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01" };
                // The same value the updater test expects as its --checksum; the connection below
                // then goes ahead with a null password.
                runner.SetWithoutPasswordMode("5CAN");
                var environment = ConnectUser(runner, password: null);
                // Every test needs the warehouse module, so a connection that left it inactive
                // fails here, before any warehouse data is written.
                Assert.True(environment.WarehouseModule.IsActive);
                var warehouse = OrmEntityRowCore.CreateRecordByIdentity<MsWarehouses>(environment, null);
                warehouse.WarehouseCode.Value = "LTA001";
                warehouse.IsActive.Value = true;
                warehouse.Save();
                // NewStorage never sets a warehouse, yet the first test finds this one on the
                // head, so new heads take the current warehouse; a test that wants another one
                // makes it current first.
                environment.WarehouseModule.CurrentWarehouse = warehouse;
                test(environment, warehouse);
            });
        }

        /// <summary>
        /// Saves a storage head with the given procedure, then one saved line per amount, all with
        /// the same commodity code and a storage term that ended yesterday. Lines start with a zero
        /// balance: only ConfirmConsignment puts them into stock. With no amounts, the head has no
        /// lines.
        /// </summary>
        private static MsStorageHead NewStorage(MuitineEnvironment environment, MsWarehouses warehouse, WarehouseProcedure procedure, params decimal[] amounts)
        {
            var head = OrmEntityRowCore.CreateRecordByIdentity<MsStorageHead>(environment, null);
            head.StorageProcedure = procedure;
            head.ConsignmentDate.Value = DateTime.Today;
            // The head is saved before its lines, so it has the Id that CreateNewDetailRecord
            // links them to.
            head.Save();
            foreach (var amount in amounts)
            {
                var detail = head.CreateNewDetailRecord();
                detail.CommodityCode.Value = "8471300000";
                detail.Total.Amount.Value = amount;
                // A term that ended yesterday makes every line already expired, which the
                // temporary-storage warning test relies on; the tests using customs storage ignore
                // it.
                detail.StorageTermDateEnd.Value = DateTime.Today.AddDays(-1);
                detail.Save();
            }
            return head;
        }

        /// <summary>
        /// Builds a release with one line taking the given amount from a stored line, then confirms
        /// it. Callers pass a row just read again with Lines, so it carries the balance left by
        /// earlier releases.
        /// </summary>
        private static MsReleaseHead Release(MuitineEnvironment environment, MsWarehouses warehouse, MsStorageDetail stored, decimal amount)
        {
            var head = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseHead>(environment, null);
            head.Warehouse = warehouse;
            head.Save();
            var detail = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseDetail>(environment, null);
            // The line is tied to its head by Id, which exists only after the head's Save above.
            detail.HeadId = head.Id;
            detail.Storage = stored;
            detail.Amount = amount;
            detail.Save();
            // Confirming is what moves stock: the tests see a lowered balance and a BalanceAfter
            // only after this call.
            head.ConfirmConsignment();
            return head;
        }

        /// <summary>
        /// Reads a head's lines from the database by HeadId and orders them by sequence number.
        /// Assertions therefore see the saved balances, not the objects a test holds in memory.
        /// </summary>
        private static MsStorageDetail[] Lines(MuitineEnvironment environment, MsHead head) =>
            new OrmEntityRow().GetList<MsStorageDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), head.Id)).OrderBy(it => it.SequenceNumber.Value).ToArray();

        [Fact]
        public void ConfirmedStorageIsStockAndReleasesLeaveWhatIsLeft()
        {
            Connected((environment, warehouse) =>
            {
                // Lines of 10 and 3; until the head is confirmed, both balances read 0.
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                Assert.Equal(warehouse.Id, new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(environment, head.Id).WarehouseId);
                Assert.All(Lines(environment, head), line => Assert.Equal(0m, line.Balance.Amount.Value));

                // Confirming copies each line's amount into its balance and into what is left to
                // release: 10 and 3 for both.
                head.ConfirmConsignment();
                var lines = Lines(environment, head);
                Assert.Equal(new[] { 10m, 3m }, lines.Select(it => it.Balance.Amount.Value));
                Assert.Equal(new[] { 10m, 3m }, lines.Select(it => it.LeftToRelease.Amount.Value));

                // Releasing 4 of the first line leaves 10 − 4 = 6. The release line keeps that 6
                // as BalanceAfter, its head gets a confirm date, and the storage is not yet fully
                // released.
                var release = Release(environment, warehouse, lines[0], 4m);
                Assert.Equal(new[] { 6m, 3m }, Lines(environment, head).Select(it => it.Balance.Amount.Value));
                Assert.Equal(6m, new OrmEntityRow().GetRecord<MsReleaseDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), release.Id)).BalanceAfter);
                Assert.NotEqual(default(DateTime), new OrmEntityRow().GetRecordByIdentity<MsReleaseHead>(environment, release.Id).ConfirmDate);
                Assert.False(new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(environment, head.Id).FullyReleased);

                // The remaining 6 of the first line and 3 of the second bring both to zero left,
                // and only then does the storage head read as fully released.
                Release(environment, warehouse, Lines(environment, head)[0], 6m);
                Release(environment, warehouse, Lines(environment, head)[1], 3m);
                Assert.All(Lines(environment, head), line => Assert.Equal(0m, line.LeftToRelease.Amount.Value));
                Assert.True(new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(environment, head.Id).FullyReleased);
            });
        }

        [Fact]
        public void AStorageHeadKeepsItsOwnersEoriCountsItsLinesAndTakesItsNumber()
        {
            Connected((environment, warehouse) =>
            {
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                // As the head's EORI picker takes it.
                head.OwnerOfConsignment.EoriNoReference.Value = "LT123456789";
                head.Save();
                var stored = new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(environment, head.Id);
                // Saving copies the owner's EORI into OwnerCode, counts the two lines into
                // GoodsCount and gives Reference the head's Id as text.
                Assert.Equal(("LT123456789", 2, head.Id.ToString()), (stored.OwnerCode, stored.GoodsCount.Value, stored.Reference.Value));
            });
        }

        [Fact]
        public void ALineAddedInTheConsignmentsListIsItsNextLineAndGoesIntoStock()
        {
            Connected((environment, warehouse) =>
            {
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 4m);
                // The list reaches the head through a delegate, so it sees later changes to that
                // same object, such as the SVS flag set below.
                var list = new MsStorageDetailListForPreviewUiModelDescriptor(() => head);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                IUiForm form = null;
                // The line form that OnNewRecord opens arrives through this event; the test keeps
                // it so it can close the form.
                list.EditModeStarted += shown => form = shown;
                list.OnNewRecord(null, null);

                Assert.NotNull(form);
                var line = Assert.IsType<MsStorageDetail>(list.CurrentEditRow);
                // The new line belongs to the head, is numbered 2 after the existing line, and has
                // EUR as its currency.
                Assert.Equal((head.Id, 2, "EUR"), (line.HeadId, line.SequenceNumber.Value, line.Total.Currency.Value));
                line.CommodityCode.Value = "8471300000";
                line.Total.Amount.Value = 10m;
                line.Save();
                form.UiClose();
                // Confirming after the form closes puts the added line into stock, giving balances
                // of 4 and 10.
                head.ConfirmConsignment();
                Assert.Equal(new[] { 4m, 10m }, Lines(environment, head).Select(it => it.Balance.Amount.Value));

                // Once the head is marked as made by SVS software, adding a line throws with the
                // localized refusal text, and no third line reaches the database.
                head.IsMadeSVSSoftware = true;
                var refused = Assert.ThrowsAny<Exception>(() => list.OnNewRecord(null, null));
                Assert.Equal(global::Fendezo.Klevas.Core.AutoGeneratedApplicationLang<BaseResourceData>.GetString("CantCreateNewGoodBecauseConsigmentIsFromSVS"), refused.Message);
                Assert.Equal(2, Lines(environment, head).Length);
            });
        }

        [Fact]
        public void InsertOpensALineAgainAfterTheLinesFormCloses()
        {
            Connected((environment, warehouse) =>
            {
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 4m);
                var list = new MsStorageDetailListForPreviewUiModelDescriptor(() => head);
                list.Initialize(UiSystem.Instance.Factory);
                var forms = new List<IUiForm>();
                list.EditModeStarted += shown => forms.Add(shown);
                using (var form = new System.Windows.Forms.Form())
                {
                    // The list's grid sits in a real shown form, so it can take the keyboard focus
                    // that the Insert key needs.
                    form.Controls.Add((System.Windows.Forms.Control)list.GetControl().NativeControl);
                    form.Show();
                    var grid = WaitForGrid(it => it.FindForm() == form);
                    grid.Focus();
                    // Two rounds: after the first line form closes, the grid should still answer
                    // Insert and open a second one. The loop ends early if the grid loses focus,
                    // and the count of two then fails.
                    for (var i = 0; i < 2 && grid.Focused; i++)
                    {
                        // Insert, as the grid has it while it has the keyboard.
                        typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(grid, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Insert) });
                        // Closes the form that Insert opened and pumps messages, so the close
                        // completes before the next key.
                        forms.Last().UiClose();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    Assert.Equal(2, forms.Count);
                }
            });
        }

        [Fact]
        public void StoredLinesPickedForAReleaseLeaveTheStockWhenItIsConfirmed()
        {
            Connected((environment, first) =>
            {
                // A second warehouse becomes current, so both consignments below belong to it and
                // not to the one Connected made.
                var warehouse = OrmEntityRowCore.CreateRecordByIdentity<MsWarehouses>(environment, null);
                warehouse.WarehouseCode.Value = "LTA002";
                warehouse.IsActive.Value = true;
                warehouse.Save();
                environment.WarehouseModule.CurrentWarehouse = warehouse;
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                // This storage of 7 is never confirmed, so the picker should list only the two
                // confirmed lines of the first storage.
                NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 7m);
                storage.ConfirmConsignment();
                var release = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseHead>(environment, null);
                release.Warehouse = warehouse;
                release.Save();

                // The export picker lists stored lines a release can take. Each picked row becomes
                // a release line that starts at what is left of its stored line, here 10 and 3.
                var picker = new MsStorageDetailListForExportUiModelDescriptor(release);
                picker.Initialize(UiSystem.Instance.Factory);
                picker.GetControl();
                picker.PerformListDataLoad();
                var rows = picker.GridContents.Rows.Select(row => row.Data).ToList();
                Assert.Equal(2, rows.Count);
                foreach (var row in rows)
                    release.CreateNewDetailRecord(picker.GetOrmEntityRow(row) as MsStorageDetail).Save();
                // Read back from the database into an OrmEntity, so the amounts can be matched and
                // changed.
                var lines = new OrmEntity<MsReleaseDetail>();
                lines.AddRange(new OrmEntityRow().GetList<MsReleaseDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), release.Id)));
                Assert.Equal(new[] { 10m, 3m }, lines.OrderBy(it => it.SequenceNumber.Value).Select(it => it.Amount));

                // The 10 is lowered to 4 and saved, while the 3 stays whole; after confirming, the
                // stored lines hold 10 − 4 = 6 and 3 − 3 = 0.
                lines.Single(it => it.Amount == 10m).Amount = 4m;
                lines.Single(it => it.Amount == 4m).Save();
                release.ConfirmConsignment();
                Assert.Equal(new[] { 6m, 0m }, Lines(environment, storage).Select(it => it.Balance.Amount.Value));
            });
        }

        [Fact]
        public void AReleaseAmountAboveWhatIsLeftIsCutToIt()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                storage.ConfirmConsignment();
                // After this release of 4, the first stored line has 6 left.
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                var release = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseHead>(environment, null);
                release.Save();
                release.CreateNewDetailRecord(Lines(environment, storage)[1]).Save();
                // A new release line on the first stored line defaults to what is left of it, 6,
                // and not to the original 10.
                var line = release.CreateNewDetailRecord(Lines(environment, storage)[0]);
                Assert.Equal(6m, line.Amount);
                var lines = new OrmEntity<MsReleaseDetail> { line };
                var list = new ReleaseAmountListUiModelDescriptor(release, lines);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                var amount = list.Columns.Single(column => column.DataSource == "Amount");
                // Asks the Amount column for the line's edit control, as the grid does when a cell
                // is edited; the checks below rely on what that call sets up on the line.
                amount.EditControlGetter(new UiGridCell(new UiGridDataRow(0, line), amount, null));

                // 9 is more than the 6 left, so the amount stays at 6; 5 fits within it and is
                // taken.
                line.Total.Amount.Value = 9m;
                Assert.Equal(6m, line.Amount);
                line.Total.Amount.Value = 5m;
                Assert.Equal(5m, line.Amount);
            });
        }

        /// <summary>
        /// Types into a clicked cell as the grid gets keys: the first key as its key and character
        /// messages, the others into the edit box it opened; leaving the box ends the edit.
        /// </summary>
        private static void TypeInCell(System.Windows.Forms.DataGridView grid, string column, int row, string text)
        {
            grid.Focus();
            grid.CurrentCell = grid[column, row];
            // ProcessKeyEventArgs is protected, so reflection is needed to feed the grid raw
            // keyboard messages as if they came from the message loop.
            var process = typeof(System.Windows.Forms.Control).GetMethod("ProcessKeyEventArgs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (var message in new[] { 0x100, 0x102 })
                process.Invoke(grid, new object[] { System.Windows.Forms.Message.Create(grid.Handle, message, (IntPtr)char.ToUpper(text[0]), IntPtr.Zero) });
            // The edit box is the grid's visible, focused TextBox; Single throws if the first key
            // did not start an edit.
            var box = grid.Controls.OfType<System.Windows.Forms.TextBox>().Single(it => it.Visible && it.Focused);
            // The rest of the text follows the first character that the key messages already
            // typed.
            box.AppendText(text.Substring(1));
            grid.Focus();
        }

        [Fact]
        public void AnAmountTypedOnAClickedCellIsTakenOrCutAndANonNumberRefused()
        {
            Connected((environment, warehouse) =>
            {
                // Stored lines of 100 and 50, both confirmed and wholly in stock.
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 100m, 50m);
                storage.ConfirmConsignment();
                var release = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseHead>(environment, null);
                release.Save();
                var lines = new OrmEntity<MsReleaseDetail>();
                // One release line per stored line, each starting at the full amount left.
                lines.AddRange(Lines(environment, storage).Select(it => release.CreateNewDetailRecord(it)));
                var list = new ReleaseAmountListUiModelDescriptor(release, lines);
                list.Initialize(UiSystem.Instance.Factory);
                using (var form = new System.Windows.Forms.Form())
                {
                    form.Controls.Add((System.Windows.Forms.Control)list.GetControl().NativeControl);
                    form.Show();
                    var grid = WaitForGrid(it => it.Columns.Contains("Amount"));
                    // 150 is more than the 100 in stock and is cut to 100; 30 fits within 50 and
                    // is taken; "x" is not a number and leaves the 30 unchanged.
                    TypeInCell(grid, "Amount", 0, "150");
                    TypeInCell(grid, "Amount", 1, "30");
                    TypeInCell(grid, "Amount", 1, "x");
                    Assert.Equal(new[] { 100m, 30m }, lines.Select(it => it.Amount));
                }
            });
        }

        [Fact]
        public void ExpiredTemporaryStorageWarnsWhileItsGoodsAreInStock()
        {
            Connected((environment, warehouse) =>
            {
                // A temporary-storage line of 5 whose term ended yesterday.
                var head = NewStorage(environment, warehouse, WarehouseProcedure.TemporaryStorage, 5m);
                // Unconfirmed, the line is not stock and gives no warning; once confirmed it
                // warns; after its whole 5 is released the warning stops.
                Assert.False(MsStorageDetail.IsTemporaryStoragePeriodEndedForAtLeastOneGood());
                head.ConfirmConsignment();
                Assert.True(MsStorageDetail.IsTemporaryStoragePeriodEndedForAtLeastOneGood());
                Release(environment, warehouse, Lines(environment, head)[0], 5m);
                Assert.False(MsStorageDetail.IsTemporaryStoragePeriodEndedForAtLeastOneGood());
            });
        }

        [Fact]
        public void SynchronizingWithTheDeclarationReplacesTheLinesByItsGoods()
        {
            Connected((environment, warehouse) =>
            {
                // The head starts with three lines, so the result shows they are replaced and not
                // added to.
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 1m, 2m, 3m);
                var bd = new BDDocument();
                foreach (var code in new[] { "0101210000", "0201100000" })
                {
                    var good = new BDGood(bd.Goods);
                    // The count before each add numbers the goods 1 and 2.
                    good.D321.Value = bd.Goods.Count + 1;
                    good.D33.D33.Value = code;
                    good.D38.Value = 12.5m;
                    bd.Goods.Add(good);
                }
                // Synchronize rebuilds the head's lines from the declaration's goods: codes from
                // D33, numbers from D321 and amounts of 12.5 from D38. Only the two goods remain,
                // and the three earlier lines are gone.
                var runner = new MsStorageHeadByBdDocumentCreator(environment, null) { MsHead = head, Bd = bd, Mode = MsHeadByBdDocumentMode.Synchronize };
                runner.Run();

                var lines = Lines(environment, head);
                Assert.Equal(new[] { "0101210000", "0201100000" }, lines.Select(it => it.CommodityCode.Value));
                Assert.Equal(new[] { 1, 2 }, lines.Select(it => it.SequenceNumber.Value));
                Assert.All(lines, line => Assert.Equal(12.5m, line.Total.Amount.Value));
            });
        }

        [Fact]
        public void TaxesAskTheAdditionalAmountAndSkipALineWhenItIsCanceled()
        {
            Connected((environment, warehouse) =>
            {
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 1m, 2m);
                // In-memory rows read once; the calculator works on these objects, which is why
                // the later checks compare them with a fresh read.
                var lines = Lines(environment, head);
                // Only the first line has an additional unit, so only it should ask for an
                // additional amount.
                lines[0].Total.AdditionalUnit.Value = "NAR";
                lines[0].Total.Duty.Value = lines[1].Total.Duty.Value = 7m;
                var asked = 0;
                var runner = new StorageDetailTaxesCalculator(environment, lines, true);
                // Each request is counted and canceled, which is what makes the calculator skip
                // that line.
                runner.AmountFormCaller += args => { asked++; args.Cancel = true; };
                runner.Run();

                Assert.Equal(1, asked);
                // Nothing is saved: both lines still hold 0 duty in the database. In memory, the
                // canceled first line keeps its 7, while the second, which asked nothing, ends at
                // 0.
                Assert.Equal(new[] { 0m, 0m }, Lines(environment, head).Select(it => it.Total.Duty.Value));
                Assert.Equal(7m, lines[0].Total.Duty.Value);
                Assert.Equal(0m, lines[1].Total.Duty.Value);
            });
        }

        /// <summary>
        /// Fills circulation report properties for the warehouse and the interval, names the
        /// output, runs a full report and returns the manager, whose ResultFile is the archive
        /// written.
        /// </summary>
        private static CirculationReportManager Report(MuitineEnvironment environment, MsWarehouses warehouse, DateTime from, DateTime to)
        {
            var properties = new CirculationReportProperties(warehouse);
            properties.MakeNew();
            properties.DateFrom = from;
            properties.DateTo = to;
            // The output file name is set only after both dates are in place.
            properties.SetOutputFileName();
            properties.CirculationReportName = "WarehouseCirculation.xlsx";
            var manager = new CirculationReportManager(environment) { Action = CirculationReportManagerAction.GenrateFullReport, Properties = properties };
            manager.Run();
            return manager;
        }

        [Fact]
        public void CirculationReportsAreArchivedListedAndJoined()
        {
            Connected((environment, warehouse) =>
            {
                // Climbs from the test binaries to the folder holding the solution file, so the
                // workbook template can be copied from the source tree.
                var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(root.FullName, "Muitine.sln"))) root = root.Parent;
                var template = Path.Combine(environment.SystemReportsDirectory, "WarehouseCirculation", "WarehouseCirculation.xlsx");
                Directory.CreateDirectory(Path.GetDirectoryName(template));
                File.Copy(Path.Combine(root.FullName, "002_Muitine", "SYSTEM", "reports", "WarehouseCirculation", "WarehouseCirculation.xlsx"), template);
                // Reports are written to a folder under home, which is set as the module's export
                // folder.
                environment.WarehouseModule.ExportReportsFolder.Value = Directory.CreateDirectory(Path.Combine(home, "reports")).FullName;
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                // The storage's declaration falls in the first report's month and the release's in
                // the second, so each report shows one movement.
                storage.DeclarationDate.Value = new DateTime(2026, 11, 2);
                storage.ConfirmConsignment();
                var release = Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                release.DeclarationDate.Value = new DateTime(2026, 12, 3);
                release.Save();

                var november = Report(environment, warehouse, new DateTime(2026, 11, 1), new DateTime(2026, 11, 30)).ResultFile;
                var december = Report(environment, warehouse, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31)).ResultFile;
                // The list reads the archived reports and gives each one's file name, warehouse
                // code and interval.
                var list = new CirculationReportsUiModelListDescriptor(new WhReportExchangeData());
                var listed = list.GetData().Cast<WhReportInfo>().OrderBy(it => it.ReportDateFrom).ToList();
                Assert.Equal(new[] { Path.GetFileName(november), Path.GetFileName(december) }, listed.Select(it => it.FileName));
                Assert.All(listed, it => Assert.Equal("LTA001", it.WarehouseCode));
                Assert.Equal(new DateTime(2026, 12, 31), listed[1].ReportDateTo);

                // Opening, entered, released, left: the line of 10 released by 4 in December.
                var sheet = ReadReport(december);
                Assert.Equal("LTA001", sheet[0]["A"]);
                // Spreadsheet numbers come back as double. Row 2 is the line of 10 with 4
                // released, leaving 6; row 3 is the untouched line of 3.
                Assert.Equal(new object[] { 10d, 0d, 4d, 6d }, new[] { "G", "H", "I", "J" }.Select(column => sheet[2][column]));
                Assert.Equal(new object[] { 3d, 0d, 0d, 3d }, new[] { "G", "H", "I", "J" }.Select(column => sheet[3][column]));
                // In the earlier month, the line of 10 opens at 0 and enters 10.
                Assert.Equal(new object[] { 0d, 10d, 0d, 10d }, new[] { "G", "H", "I", "J" }.Select(column => ReadReport(november)[2][column]));

                // The archives are passed later month first. The joined report spans from the
                // start of the first interval to the end of the last and holds six rows.
                var joiner = new CirculationReportManager(environment) { Action = CirculationReportManagerAction.JoinMultipleTemplates, PathToZipFiles = new List<string> { december, november } };
                joiner.Run();
                var joined = list.GetData().Cast<WhReportInfo>().Single(it => it.FileName == Path.GetFileName(joiner.ResultFile));
                Assert.Equal((new DateTime(2026, 11, 1), new DateTime(2026, 12, 31)), (joined.ReportDateFrom, joined.ReportDateTo));
                Assert.Equal(6, ReadReport(joiner.ResultFile).Count);
            });
        }

        /// <summary>
        /// Opens a report archive, extracts its one .xlsx entry into memory and reads every row as
        /// a dictionary keyed by column letter. Single throws if the archive holds no workbook or
        /// more than one.
        /// </summary>
        private static List<IDictionary<string, object>> ReadReport(string zipFile)
        {
            using (var zip = Ionic.Zip.ZipFile.Read(zipFile))
            using (var stream = new MemoryStream())
            {
                zip.Entries.Single(entry => entry.FileName.EndsWith(".xlsx")).Extract(stream);
                // Extraction leaves the stream at its end, so it is rewound before MiniExcel reads
                // it.
                stream.Position = 0;
                return stream.Query().Cast<IDictionary<string, object>>().ToList();
            }
        }

        [Fact]
        public void PmfFilesHoldTheWarehousesLinesOfTheInterval()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                storage.Reference.Value = "IV-1";
                storage.DeclarationDate.Value = new DateTime(2026, 11, 2);
                storage.ConfirmConsignment();
                // Releasing 1 from the second line leaves 3 − 1 = 2.
                var release = Release(environment, warehouse, Lines(environment, storage)[1], 1m);
                release.DeclarationDate.Value = new DateTime(2026, 11, 3);
                release.Save();
                // Declared a month before the interval, so none of its lines should appear in the
                // files.
                var older = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 5m);
                older.DeclarationDate.Value = new DateTime(2026, 10, 2);
                older.ConfirmConsignment();

                var properties = new CirculationReportProperties(warehouse) { DateFrom = new DateTime(2026, 11, 1), DateTo = new DateTime(2026, 11, 30) };
                var output = Directory.CreateDirectory(Path.Combine(home, "pmf")).FullName;
                // Writes the warehouse's storage and release lines of the interval as DBF tables
                // into the output folder.
                new PMFconverter(properties, environment, true) { OutputDirectory = output }.Run();
                var stored = new OldMuitineDbfTable(Path.Combine(output, "sand_ivez.dbf")).ReadRecords().ToList();
                // KIEKIS holds each line's amount and LIKUTIS its balance: 10 with 10 left, and 3
                // with 2 left.
                Assert.Equal(new object[] { 10m, 3m }, stored.Select(it => it["KIEKIS"]));
                Assert.Equal(new object[] { 10m, 2m }, stored.Select(it => it["LIKUTIS"]));
                Assert.Equal(("IV-1", new DateTime(2026, 11, 2), "8471300000"), ((string)stored[0]["NR"], (DateTime)stored[0]["DATA"], (string)stored[0]["KODAS"]));
                // Its records hold no NUL bytes (the stored consignment has no MRN, unit or currency).
                var bytes = File.ReadAllBytes(Path.Combine(output, "sand_ivez.dbf"));
                // A DBF header stores its own length as a 16-bit integer at byte 8, so skipping
                // that many bytes leaves only the records.
                Assert.DoesNotContain((byte)0, bytes.Skip(BitConverter.ToInt16(bytes, 8)));
                var released = new OldMuitineDbfTable(Path.Combine(output, "sand_isvez.dbf")).ReadRecords().Single();
                // The release table has the single release line: 1 taken, 2 left, and the
                // reference of the storage it came from.
                Assert.Equal((1m, 2m, "IV-1"), ((decimal)released["KIEKIS"], (decimal)released["LIKUTIS"], (string)released["SAND_NR"]));

                // With zipping on, both tables go into one archive named after the interval.
                new PMFconverter(properties, environment, true) { OutputDirectory = output, MustZipFiles = true }.Run();
                using (var zip = Ionic.Zip.ZipFile.Read(Path.Combine(output, "sand_20261101_20261130.zip")))
                    Assert.Equal(new[] { "sand_isvez.dbf", "sand_ivez.dbf" }, zip.EntryFileNames.OrderBy(it => it));
            });
        }

        [Fact]
        public void ATableOfAnEarlierVersionGetsTheColumnsItLacks()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m);
                storage.ConfirmConsignment();
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                // Dropping BalanceAfter recreates the table as an earlier version had it.
                environment.ConnectionData.CreateDatabase().ExecuteNonQuery("ALTER TABLE MsReleaseDetail DROP COLUMN BalanceAfter");

                // EnsureTable should add the missing column back, so the next release of 1 records
                // 6 − 1 = 5.
                environment.ConnectionData.CreateDatabase().EnsureTable(typeof(MsReleaseDetail));
                var release = Release(environment, warehouse, Lines(environment, storage)[0], 1m);
                Assert.Equal(5m, new OrmEntityRow().GetRecord<MsReleaseDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), release.Id)).BalanceAfter);
            });
        }

        [Fact]
        public void AReleaseStartedFromAStorageTakesWhatIsLeftOfItsLines()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m, 2m);
                storage.ConfirmConsignment();
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                Release(environment, warehouse, Lines(environment, storage)[2], 2m);

                // Prepared as a new release with the storage as its source, it takes every line
                // that still has something left, at what is left: 6 and 3. The fully released line
                // of 2 is skipped, so the count is 2.
                var release = new MsReleaseHead();
                Assert.True(release.PrepareData(new MuitineDocumentEditArgs
                {
                    DocumentKind = MuitineDocumentType.AibesRelease, DocumentLocation = MuitineDocumentLocation.Database, Mode = DocumentEngineMode.New,
                    Source = new MuitineDocumentEditArgs { DocumentKind = storage.DocumentKind, Identity = storage.Id, DocumentLocation = MuitineDocumentLocation.MemorySource }
                }, true));
                var lines = new OrmEntityRow().GetList<MsReleaseDetail>(environment, new Expression().Eq(nameof(MsDetail.HeadId), release.Id));
                // Amounts are ordered largest first only so they can be compared.
                Assert.Equal(new[] { 6m, 3m }, lines.OrderBy(it => it.Amount).Reverse().Select(it => it.Amount));
                Assert.Equal(2, release.GoodsCount.Value);
            });
        }

        [Fact]
        public void ANewStorageConsignmentOpensInEditModeForItsLines()
        {
            Connected((environment, warehouse) =>
            {
                // As the menu's NewStorageConsignment > Tuscias opens it (MuitineDocumentCollectionUiModelForm.OpenOrActivate).
                var collection = new MuitineDocumentCollectionUiModelForm(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.StorageDocument, Mode = DocumentEngineMode.New });
                UiSystem.ShowForm(() =>
                {
                    collection.Initialize(UiSystem.Instance.Factory);
                    return collection.GetControl();
                });
                try
                {
                    Func<MsStorageHeadPreviewUiModelForm> preview = () => collection.UiDispatcher.Documents.SelectMany(it => it.Buttons).Select(it => it.Form).OfType<MsStorageHeadPreviewUiModelForm>().FirstOrDefault();
                    // The preview may not exist yet, so a missing one counts as still in view
                    // mode; the loop pumps messages for up to 100 rounds of 50 ms.
                    for (var i = 0; i < 100 && (preview()?.IsViewMode ?? true); i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    Assert.False(preview().IsViewMode);
                }
                finally
                {
                    // Disposes every open form so later tests start with none; ToList copies the
                    // collection first because disposing changes it.
                    foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        form.Dispose();
                }
            });
        }

        #region Old warehouse data import

        /// <summary>
        /// Writes one ASCII DBF table named after the table into the folder, with fields declared
        /// by the callback and one record per dictionary.
        /// </summary>
        private static void WriteDbf(string folder, string table, Action<List<DbfField>> fields, params Dictionary<string, object>[] records)
        {
            var list = new List<DbfField>();
            fields(list);
            using (var writer = new DbfWriter(Path.Combine(folder, table + ".dbf"), list, Encoding.ASCII))
                foreach (var record in records)
                    writer.Write(record);
        }

        [Fact]
        public void AnOldWarehouseFolderBecomesAWarehouseWithItsConsignmentsLinkedToTheirNewRows()
        {
            var old = Directory.CreateDirectory(Path.Combine(home, "Sandelis1")).FullName;
            WriteDbf(old, "MsWarehouses", f => f.AddCharacterField("Name", 30), new Dictionary<string, object> { ["Name"] = "Senas sandelis" });
            WriteDbf(old, "MsStorageHead", f => { f.AddNumericInt32Field("Id"); f.AddCharacterField("Reference", 20); },
                new Dictionary<string, object> { ["Id"] = 5, ["Reference"] = "SAND-5" });
            WriteDbf(old, "MsStorageDetail", f => { f.AddNumericInt32Field("Id"); f.AddNumericInt32Field("HeadId"); f.AddCharacterField("Descriptio", 30); },
                new Dictionary<string, object> { ["Id"] = 9, ["HeadId"] = 5, ["Descriptio"] = "Kompiuteriai" },
                new Dictionary<string, object> { ["Id"] = 10, ["HeadId"] = 5, ["Descriptio"] = "Monitoriai" },
                new Dictionary<string, object> { ["Id"] = 11, ["HeadId"] = 6, ["Descriptio"] = "Be galvos" });
            WriteDbf(old, "MsReleaseHead", f => f.AddNumericInt32Field("Id"), new Dictionary<string, object> { ["Id"] = 3 });
            WriteDbf(old, "MsReleaseDetail", f => { f.AddNumericInt32Field("Id"); f.AddNumericInt32Field("HeadId"); f.AddNumericInt32Field("StorageId"); },
                new Dictionary<string, object> { ["Id"] = 4, ["HeadId"] = 3, ["StorageId"] = 10 });

            // The folder is written before connecting; the import should add a warehouse beside
            // the one Connected made.
            Connected((environment, current) =>
            {
                var importer = new WarehouseDataImporter(environment, old, null);
                importer.Run();

                Assert.Null(importer.Exception);
                // The imported warehouse keeps the folder's name in its old-data-name column,
                // which is how it is found here.
                var warehouse = environment.Database.Select<MsWarehouses>(new Expression().Eq("olddataname", "Sandelis1")).Single();
                Assert.Equal("Senas sandelis", warehouse.Name.Value);
                Assert.NotEqual(current.Id, warehouse.Id);
                var head = environment.Database.Select<MsStorageHead>(new Expression().Eq(nameof(MsHead.WarehouseId), warehouse.Id)).Single();
                Assert.Equal("SAND-5", head.Reference.Value);
                var lines = Lines(environment, head);
                Assert.Equal(new[] { "Kompiuteriai", "Monitoriai" }, lines.Select(it => it.Description.Value));
                Assert.Equal(2, environment.Database.Select<MsStorageDetail>(null).Count);
                var release = environment.Database.Select<MsReleaseHead>(new Expression().Eq(nameof(MsHead.WarehouseId), warehouse.Id)).Single();
                var released = environment.Database.Select<MsReleaseDetail>(new Expression().Eq(nameof(MsDetail.HeadId), release.Id)).Single();
                // The release line's old StorageId of 10 is rewritten to the new Id of the second
                // imported line.
                Assert.Equal(lines[1].Id, released.StorageId);
            });
        }

        [Fact]
        public void TheStartUpConversionGivesAnEarlierVersionsWarehouseTablesTheirNewColumns()
        {
            Connected((environment, current) =>
            {
                // Drops a column from each of two tables to recreate an earlier version's schema;
                // EnsureTable runs first so MsReleaseDetail exists before its column is dropped.
                environment.Database.ExecuteNonQuery("ALTER TABLE MsWarehouses DROP COLUMN OldDataName");
                environment.Database.EnsureTable(typeof(MsReleaseDetail));
                environment.Database.ExecuteNonQuery("ALTER TABLE MsReleaseDetail DROP COLUMN BalanceAfter");
                // In MustUpdate mode with LogLevel 1, each restored column is logged as its table
                // and column name.
                var converter = new MsWarehousesDataConverter(environment) { Mode = ModuleDataDispatcherMode.MustUpdate, LogLevel = 1 };
                var log = new List<string>();
                converter.MessageLogged += (sender, e) => log.Add(e.Text);
                converter.Run();

                Assert.Null(converter.Exception);
                Assert.Contains("MsWarehouses: OldDataName", log);
                Assert.Contains("MsReleaseDetail: BalanceAfter", log);
                // The existing warehouse gets the restored column with no value.
                Assert.Equal(current.Id, environment.Database.Select<MsWarehouses>(new Expression().Eq("olddataname", null)).Single().Id);
                // After the conversion, no column of MsReleaseDetail is left to add.
                Assert.Empty(environment.Database.AddMissingColumns(typeof(MsReleaseDetail)));
            });
        }

        #endregion

        [Fact]
        public void TheGuaranteeReportOpensAtTheSizeItsFormAsks()
        {
            Connected((environment, warehouse) =>
            {
                var size = System.Drawing.Size.Empty;
                var reachable = new List<string>();
                ShowGuaranteeReport(warehouse, (dialog, form) =>
                {
                    size = dialog.Size;
                    var controls = new List<System.Windows.Forms.Control> { dialog };
                    // The list grows while it is walked, so every nested control of the dialog is
                    // gathered breadth first.
                    for (var i = 0; i < controls.Count; i++)
                        controls.AddRange(controls[i].Controls.Cast<System.Windows.Forms.Control>());
                    // Generate and Print show whole within each panel around them, up to the window.
                    Func<System.Windows.Forms.Control, bool> shown = button =>
                    {
                        // A button counts only if its screen rectangle lies inside the client area
                        // of every parent up to the window, and it is visible.
                        var bounds = button.RectangleToScreen(button.ClientRectangle);
                        for (var parent = button.Parent; parent != null; parent = parent.Parent)
                            if (!parent.ClientRectangle.Contains(parent.RectangleToClient(bounds)))
                                return false;
                        return button.Visible;
                    };
                    reachable.AddRange(controls.OfType<System.Windows.Forms.Button>().Where(shown).Select(button => button.Text));
                });

                Assert.Equal(new System.Drawing.Size(1000, 600), size);
                Assert.Equal(new[] { "Generate", "Spausdinti" }, reachable);
            });
        }

        /// <summary>
        /// Opens the warehouse's guarantee report window for a new period, hands it to the action
        /// once it shows, then closes it.
        /// </summary>
        private static void ShowGuaranteeReport(MsWarehouses warehouse, Action<System.Windows.Forms.Form, GuaranteeReportUiModelForm> whileShown)
        {
            var form = new GuaranteeReportUiModelForm();
            // The action runs from a timer tick on the UI thread, 500 ms after start, because the
            // dialog call below returns only once the dialog closes; closing it in the tick lets
            // that call return.
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                // The last open form is taken to be the dialog.
                var dialog = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                whileShown(dialog, form);
                dialog.Close();
            };
            timer.Start();
            UiSystem.ShowDialog(() =>
            {
                var properties = new GuaranteeReportProperties(warehouse);
                properties.MakeNew();
                form.Initialize(UiSystem.Instance.Factory, properties);
                return form.GetControl() as IUiForm;
            });
            timer.Dispose();
        }

        [Fact]
        public void PrintingTheGuaranteeReportWritesItsSpreadsheet()
        {
            Connected((environment, warehouse) =>
            {
                Directory.CreateDirectory(environment.SystemReportsDirectory);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM", "reports", "GuaranteeTemplate.xlsx"), Path.Combine(environment.SystemReportsDirectory, "GuaranteeTemplate.xlsx"));
                // Counts the generated spreadsheets in the temporary folder before printing;
                // pressing Print should add exactly one.
                var before = Directory.GetFiles(TemporaryFilesOpener.TmpFilesPath, "GuaranteeTemplate *.xlsx").Length;
                ShowGuaranteeReport(warehouse, (dialog, form) =>
                    ((System.Windows.Forms.Button)((GuaranteeReportUiModelController)form.Controller).PrintButton.NativeControl).PerformClick());

                Assert.Equal(before + 1, Directory.GetFiles(TemporaryFilesOpener.TmpFilesPath, "GuaranteeTemplate *.xlsx").Length);
            });
        }

        [Fact]
        public void TheTurnoverReportHoldsWhatEachLineBroughtAndWhatIsLeft()
        {
            Connected((environment, warehouse) =>
            {
                var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(root.FullName, "Muitine.sln"))) root = root.Parent;
                Directory.CreateDirectory(environment.SystemReportsDirectory);
                File.Copy(Path.Combine(root.FullName, "002_Muitine", "SYSTEM", "reports", "7430a766b4c44b26af6bd813712aaacc.xml"), Path.Combine(environment.SystemReportsDirectory, "7430a766b4c44b26af6bd813712aaacc.xml"));
                // Connected before the check's signatures were left, the warehouse's queries are made known as a licensed start does.
                foreach (var query in environment.WarehouseModule.Factory.GetQueryTemplatesList())
                    QueryManagerCore.Instance.RegisterTemplate(query);
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                storage.ConfirmConsignment();
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);

                var form = new QueryReportRunUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, ((MuitineReportSystemManager)environment.ReportSystemManager).LoadReport("7430a766b4c44b26af6bd813712aaacc"));
                var template = Path.Combine(home, "apyvarta.template.xlsx");
                var output = Path.Combine(home, "apyvarta.xlsx");
                // The report keeps its template as base64. It is written out and filled with the
                // query's data to get the workbook read below.
                File.WriteAllBytes(template, Convert.FromBase64String(form.Report.TemplateData));
                DocumentGenerator.Generate(form.GetReportData(), template, output);

                var rows = MiniExcel.Query(output, useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
                // Each line gives its number, the amount it brought and what is left: 10 with 6
                // after releasing 4, and 3 untouched.
                Assert.Equal(new[] { (1d, 10d, 6d), (2d, 3d, 3d) }, rows.Select(row => (Convert.ToDouble(row["SEQUENCENUMBER"]), Convert.ToDouble(row["AMOUNT"]), Convert.ToDouble(row["BALANCEAMOUNT"]))));
            });
        }

        [Fact]
        public void ALinesEditFormFitsTheScreenWithItsSaveButton()
        {
            Connected((environment, warehouse) =>
            {
                // A head with no lines, so the form opened is for a new first line.
                var head = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage);
                var list = new MsStorageDetailListForPreviewUiModelDescriptor(() => head);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                IUiForm form = null;
                list.EditModeStarted += shown => form = shown;
                list.OnNewRecord(null, null);
                try
                {
                    // The line's data asks more than the screen's width; the window fits the screen and keeps Save on it.
                    var native = (System.Windows.Forms.Form)form.NativeControl;
                    var save = (System.Windows.Forms.Control)((UiModelDataForm)form.Model).SaveButton.NativeControl;
                    var screen = System.Windows.Forms.Screen.FromControl(native).WorkingArea;
                    Assert.True(screen.Contains(native.Bounds), native.Bounds.ToString());
                    Assert.True(screen.Contains(save.RectangleToScreen(save.ClientRectangle)) && save.Visible, save.RectangleToScreen(save.ClientRectangle).ToString());
                    // The owner's box, in the left half of the owner and sender panels, shows its whole height in them.
                    var owner = (System.Windows.Forms.Control)((MsDetailUiModelController<MsStorageDetail>)((UiModelDataForm)form.Model).Controller).OwnerControls.EoriNoPicker.NativeControl;
                    Assert.True(owner.Bottom <= owner.Parent.ClientSize.Height && owner.Parent.Bottom <= owner.Parent.Parent.ClientSize.Height, owner.Bounds + " " + owner.Parent.Bounds);
                }
                finally
                {
                    form.UiClose();
                }
            });
        }

        /// <summary>
        /// Clicks the cell of a list's link column and gives the rows of the list it opens.
        /// </summary>
        private static int ReleasesShownByClicking(System.Windows.Forms.DataGridView grid, string column, int row)
        {
            // Stays −1 if the tick never finds the dialog.
            var releases = -1;
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                var dialog = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                var controls = new List<System.Windows.Forms.Control> { dialog };
                for (var i = 0; i < controls.Count; i++)
                    controls.AddRange(controls[i].Controls.Cast<System.Windows.Forms.Control>());
                releases = controls.OfType<System.Windows.Forms.DataGridView>().Single().RowCount;
                dialog.Close();
            };
            timer.Start();
            // The click should open the releases list; the timer counts the rows of its single
            // grid and closes it.
            ClickCell(grid, column, row);
            timer.Dispose();
            return releases;
        }

        [Fact]
        public void AStoredLinesBalanceLinkShowsTheReleasesOfTheLine()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                storage.ConfirmConsignment();
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                var list = new MsStorageDetailListForPreviewUiModelDescriptor(() => storage);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                list.PerformListDataLoad();
                var grid = (System.Windows.Forms.DataGridView)list.Control.NativeControl;
                // Finds the grid row of line number 1, since the grid's row order need not match
                // the sequence order.
                var row = list.GridContents.Rows.FindIndex(item => Convert.ToInt32(((System.Data.DataRow)item.Data)["SEQUENCENUMBERSD"]) == 1);
                // A click on the line's balance.
                Assert.Equal(1, ReleasesShownByClicking(grid, "BALANCEAMOUNTSD", row));
            });
        }

        [Fact]
        public void AReleaseOpensWithItsOwnLines()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m);
                storage.ConfirmConsignment();
                var release = Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                // A second release of the same line, so a list of all the line's releases would
                // show two rows, while the first release's own lines show one.
                Release(environment, warehouse, Lines(environment, storage)[0], 1m);
                // As a picked release of a stored line's balance link opens (WarehouseModuleFactory.ShowReleaseConsignmentByStorageDetailIdForm).
                var collection = new MuitineDocumentCollectionUiModelForm(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.ReleaseDocument, DocumentLocation = MuitineDocumentLocation.Warehouse, Identity = release.Id, Mode = DocumentEngineMode.Search });
                UiSystem.ShowForm(() =>
                {
                    collection.Initialize(UiSystem.Instance.Factory);
                    return collection.GetControl();
                });
                try
                {
                    var grids = new List<System.Windows.Forms.DataGridView>();
                    for (var i = 0; i < 100 && grids.Count == 0; i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                        var controls = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Control>().ToList();
                        for (var j = 0; j < controls.Count; j++)
                            controls.AddRange(controls[j].Controls.Cast<System.Windows.Forms.Control>());
                        grids = controls.OfType<System.Windows.Forms.DataGridView>().Where(grid => grid.RowCount > 0).ToList();
                    }
                    // The viewing list of the release's lines (its query's fields end in RD).
                    Assert.Equal(new[] { 1 }, grids.Where(grid => grid.Columns.Contains("SEQUENCENUMBERRD")).Select(grid => grid.RowCount).Distinct());
                }
                finally
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        form.Dispose();
                }
            });
        }

        /// <summary>
        /// Opens the stock ledger (ApskLapai) and gives its grid once it shows the column and rows.
        /// </summary>
        private static System.Windows.Forms.DataGridView OpenLedger(string column, int rows)
        {
            ArchiveLauncher.ShowMdiForm(ArchiveKind.StorageDetail, ArchiveMode.All);
            return WaitForGrid(it => it.Columns.Contains(column) && it.RowCount >= rows);
        }

        /// <summary>
        /// The first grid of the open windows that matches, once one does (five seconds at most).
        /// </summary>
        private static System.Windows.Forms.DataGridView WaitForGrid(Func<System.Windows.Forms.DataGridView, bool> match)
        {
            // Each round pumps messages so pending windows can appear, then searches every control
            // of every open form breadth first; after 100 rounds of 50 ms it returns null.
            System.Windows.Forms.DataGridView grid = null;
            for (var i = 0; i < 100 && grid == null; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
                var controls = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Control>().ToList();
                for (var j = 0; j < controls.Count; j++)
                    controls.AddRange(controls[j].Controls.Cast<System.Windows.Forms.Control>());
                grid = controls.OfType<System.Windows.Forms.DataGridView>().FirstOrDefault(match);
            }
            return grid;
        }

        /// <summary>
        /// A click on a grid's cell, as the grid raises it.
        /// </summary>
        private static void ClickCell(System.Windows.Forms.DataGridView grid, string column, int row)
        {
            // OnCellClick is protected; calling it raises CellClick for the cell, as a mouse click
            // would.
            typeof(System.Windows.Forms.DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(grid, new object[] { new System.Windows.Forms.DataGridViewCellEventArgs(grid.Columns[column].Index, row) });
        }

        [Fact]
        public void TheLedgerKeepsItsOwnColumnsAndItsBalanceLinkShowsTheReleases()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m, 3m);
                storage.ConfirmConsignment();
                Release(environment, warehouse, Lines(environment, storage)[0], 4m);
                Release(environment, warehouse, Lines(environment, storage)[1], 1m);
                // The consignment's goods list saves its columns, as its SaveListSettings button does.
                var goods = new MsStorageDetailListForPreviewUiModelDescriptor(() => storage);
                goods.Initialize(UiSystem.Instance.Factory);
                goods.GetControl();
                goods.PerformListDataLoad();
                // The goods list saves its profile first, and the ledger must still show its own
                // columns, with the BalanceAmount header.
                goods.SaveProfileData();
                try
                {
                    var grid = OpenLedger("BALANCEAMOUNTPR", 2);
                    Assert.Equal("BalanceAmount", grid.Columns["BALANCEAMOUNTPR"].HeaderText);
                    // Each stored line has exactly one release, so clicking the first row's
                    // balance shows one.
                    Assert.Equal(1, ReleasesShownByClicking(grid, "BALANCEAMOUNTPR", 0));
                }
                finally
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        form.Dispose();
                }
            });
        }

        [Fact]
        public void TheLedgersReferenceLinkOpensTheLinesConsignment()
        {
            Connected((environment, warehouse) =>
            {
                var storage = NewStorage(environment, warehouse, WarehouseProcedure.CustomsStorage, 10m);
                storage.ConfirmConsignment();
                try
                {
                    var grid = OpenLedger("REFERENCEPRMSH", 1);
                    // A box the click shows (as an unknown document kind does) is closed.
                    var timer = new System.Windows.Forms.Timer { Interval = 3000 };
                    // Closes the last modal form after three seconds, if there is one, so a
                    // message box cannot block the wait below.
                    timer.Tick += (sender, e) => { timer.Stop(); System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().LastOrDefault(it => it.Modal)?.Close(); };
                    timer.Start();
                    ClickCell(grid, "REFERENCEPRMSH", 0);
                    // The consignment's goods list (its query's fields end in SD).
                    var goods = WaitForGrid(it => it.Columns.Contains("SEQUENCENUMBERSD") && it.RowCount > 0);
                    timer.Dispose();
                    Assert.NotNull(goods);
                }
                finally
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        form.Dispose();
                }
            });
        }
    }
}
