/*
 * Runs the BD declaration through its whole life: documents are built through PackageManager
 * (mostly via Open), changed through their goods functions, saved with ToArchive or ToArchiveAsync
 * and read back by their D07 identity. UI tests drive real WinForms controls on the UI thread,
 * either standalone descriptors hosted in throwaway forms or the whole program started by
 * RunMainWindow and fed a sequence of step actions. Helpers find controls recursively and fake
 * mouse and key input by calling WndProc or PreProcessMessage directly. Timers close or answer
 * modal lists and dialogs, because a ShowDialog, picker or PerformClick that opens one blocks the
 * test until it closes. Such a timer must be started before the call that opens the modal window
 * and disposed after that call returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.Bd.Archive;
using Fendezo.Muitine.Customs.Bd.Configure;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Smgs;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Customs
{
    /// <summary>
    /// The BD (jobs 17, 18 and 25) through its package and document classes, behind a passed
    /// licence check, on a database of the test's own.
    /// </summary>
    public class BdDocumentTests : TestDatabase
    {
        /// <summary>
        /// The "bd" argument goes to the TestDatabase base. The home folder, Server and Database
        /// used further down all come from that base, so every test works against the database it
        /// sets up.
        /// </summary>
        public BdDocumentTests() : base("bd")
        {
            // Tests call Open and read MuitineApplication.Environment right away, so the user is
            // connected here. The runner is built on the UI thread, which is the thread the
            // WinForms factory and later UI work run on.
            UiThread.Run(() =>
            {
                // The default user and password are set on the runner so ConnectUser can log in
                // without anyone typing them. home is passed as both folder arguments.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                ConnectUser(runner);
            });
        }

        /// <summary>
        /// Returns the BD held by the first document of a fresh package. When identity and source
        /// are both null the mode becomes New, whatever mode was passed. Otherwise the given mode
        /// applies, Edit by default. So Open(id) reads a saved BD, and Open(null, Clone, src)
        /// copies from src.
        /// </summary>
        private static BDDocument Open(object identity, DocumentEngineMode mode = DocumentEngineMode.Edit, MuitineDocumentEditArgs source = null)
        {
            // Traced: Open(null) builds {Bd, New, null, null}; Open(id) builds {Bd, Edit, id,
            // null}; Open(null, CloneRecord, src) keeps CloneRecord because source is not null.
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = identity == null && source == null ? DocumentEngineMode.New : mode, Identity = identity, Source = source });
            // PrepareData loads or creates the document's data and is asserted true, so a failed
            // load stops the test here rather than at the cast. Null stands where the package
            // window passes its event wiring, as in NewBdAsksForItsTypeWhenTheTypeSettingsSaySo.
            Assert.True(package.Documents[0].PrepareData(null));
            // DataSource has the general document type; the cast holds because the package was
            // asked for a Bd.
            return (BDDocument)package.Documents[0].DataSource;
        }

        [Fact]
        public void NewBdHasItsFirstGood()
        {
            // Open(null) forces New mode, so the BD has never been saved.
            var bd = Open(null);
            Assert.True(bd.IsNew);
            // Assert.Single checks that a new BD starts with exactly one good and returns it; its
            // item number D321 must be 1.
            Assert.Equal(1, Assert.Single(bd.Goods).D321.Value);
            // The save is waited on so the arch_01 row exists before the next line reads it.
            bd.ToArchiveAsync().Wait();
            // Reads the saved header row of arch_01 by the BD's D07 number. Its d05 column must
            // hold the text "1", the goods count that Header.D05 also keeps (see the next test).
            Assert.Equal("1", DocumentRowMapper.Read<arch_01>(MuitineApplication.Environment, bd.Header.D07.D07.Value).d05);
        }

        [Fact]
        public void GoodsFunctionsCopyInsertAndDeleteAndKeepTheNumbering()
        {
            var bd = Open(null);
            // Boxes 35 and 33 of the first good get values so the copies made below can be told
            // apart from empty goods.
            bd.Goods[0].D35.Value = 12.5m;
            bd.Goods[0].D33.D33.Value = "84713000";
            ((Container)bd.Goods[0].D31.ContainersList.CreateAndAddNewRecord()).ContainerNumber.Value = "MSCU1234567";
            // Each Insert adds a good. Two inserts, from goods 0 and 1, give three goods whose
            // D321 numbers must read 1, 2, 3, with the header's D05 counting them.
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            bd.GoodFunctionRun(bd.Goods[1], BdGoodOperationMode.Insert);
            Assert.Equal(new[] { 1, 2, 3 }, bd.Goods.Select(good => good.D321.Value));
            // Header.D05 follows the number of goods: 3 here, 2 after the delete below.
            Assert.Equal(3, bd.Header.D05.Value);

            // ImportFirst on the third good copies the first good's fields into it: box 35, box 33
            // and its containers list.
            bd.GoodFunctionRun(bd.Goods[2], BdGoodOperationMode.ImportFirst);
            Assert.Equal(12.5m, bd.Goods[2].D35.Value);
            Assert.Equal("84713000", bd.Goods[2].D33.D33.Value);
            // The copy must not bring the source's item number: the third good keeps D321 = 3.
            Assert.Equal(3, bd.Goods[2].D321.Value);
            Assert.Equal("MSCU1234567", Assert.Single(bd.Goods[2].D31.ContainersList).ContainerNumber.Value);
            // The previous good gets a value of its own, 3, so ImportLast can be seen to copy from
            // the previous good. It overwrites the 12.5 that ImportFirst put in the third good.
            bd.Goods[1].D35.Value = 3m;
            bd.GoodFunctionRun(bd.Goods[2], BdGoodOperationMode.ImportLast);
            Assert.Equal(3m, bd.Goods[2].D35.Value);
            // The first good has no first or previous good to copy from.
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.ImportLast);
            // 12.5 is still there, so ImportLast on the first good changed nothing rather than
            // clearing it.
            Assert.Equal(12.5m, bd.Goods[0].D35.Value);
            // The third good's object is kept so the delete can be shown to move that same object
            // to index 1, not to rebuild the list.
            var third = bd.Goods[2];
            // DeletePacking on index 1 removes that good. The two goods left are renumbered 1 and
            // 2, and D05 drops to 2.
            bd.GoodFunctionRun(bd.Goods[1], BdGoodOperationMode.DeletePacking);
            Assert.Equal(new[] { 1, 2 }, bd.Goods.Select(good => good.D321.Value));
            Assert.Same(third, bd.Goods[1]);
            Assert.Equal(2, bd.Header.D05.Value);

            // DeleteAll, called here from the second good, leaves one good numbered 1 with box 35
            // back at zero. That is a new BD's state, not an empty list.
            bd.GoodFunctionRun(bd.Goods[1], BdGoodOperationMode.DeleteAll);
            var left = Assert.Single(bd.Goods);
            Assert.Equal(1, left.D321.Value);
            Assert.Equal(0m, left.D35.Value);
        }

        [Fact]
        public void PackageSavesItsDocumentsAndLetsOneGo()
        {
            // Made as the menu makes them (kinds BD and CRN), reopened as the BD archive opens it (Bd).
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New });
            // The package opens with kind BD, while the reopen below uses Bd; the test needs both
            // to reach the same documents.
            Assert.True(package.Documents[0].PrepareData(null));
            var bd = (BDDocument)package.Documents[0].DataSource;
            // The note in Pastab lets the reopened BD be recognised as the one this package saved.
            bd.Header.Pastab.Value = "Rinkinys";
            // AddDocument adds a second document of kind CRN to the package and returns its item.
            // The item reports its type as Cmr, which the assertion below pins down.
            var cmr = package.AddDocument(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.CRN, Mode = DocumentEngineMode.New }, true);
            // HasAdditionalDocuments turns true once the package holds a document besides the BD.
            Assert.True(package.HasAdditionalDocuments);
            Assert.Equal(MuitineDocumentType.Cmr, cmr.Type);

            package.ToArchive();
            // ToArchive on the package saves each of its documents: the BD and the CMR both stop
            // being new.
            Assert.False(bd.IsNew);
            Assert.False(cmr.DataSource.IsNew);
            // The BD alone, reopened through Open by its D07, must bring back the note set before
            // the package save.
            Assert.Equal("Rinkinys", Open(bd.Header.D07.D07.Value).Header.Pastab.Value);

            // Reopened from the archive, the BD comes with the CMR of its package.
            var reopened = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.Edit, Identity = bd.Header.D07.D07.Value });
            // The package rebuilt from the archive must list two documents in order, Bd then CRN,
            // compared by their names.
            Assert.Equal(new[] { MuitineDocumentType.Bd, MuitineDocumentType.CRN }.Select(kind => kind.ToString()), reopened.Documents.Select(item => item.EditArgs.DocumentKind.ToString()));
            // The second document is prepared on its own. Its identity string must equal the saved
            // CMR's, so the link the package stored points at that same CMR.
            Assert.True(reopened.Documents[1].PrepareData(null));
            Assert.Equal(cmr.DataSource.IdentityString, reopened.Documents[1].DataSource.IdentityString);

            package.RemoveDocument(cmr);
            // After RemoveDocument the package holds the BD alone, and it is the same object as
            // before.
            Assert.Same(bd, Assert.Single(package.Documents).DataSource);
            package.ToArchive();
            // The second package save must drop the stored link as well: a package reopened from
            // the archive now holds a single document.
            Assert.Single(new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.Edit, Identity = bd.Header.D07.D07.Value }).Documents);
        }

        [Fact]
        public void SavedBdReopensWithItsHeaderAndGoods()
        {
            var bd = Open(null);
            // Header boxes, a good's text and values, a produced document in box 44 and a
            // container are all filled, so each kind of child row is saved and read back.
            bd.Header.Pastab.Value = "Pastaba";
            bd.Header.D02.D02P1.Value = "UAB Bandymas";
            bd.Goods[0].D35.Value = 100.25m;
            bd.Goods[0].D33.D33.Value = "84713000";
            bd.Goods[0].D441Text.Value = "N380 SF-1";
            // CreateAndAddNewRecord adds the record to the list and returns it as the list's base
            // record type, hence the cast to ProducedDocument.
            var document = (ProducedDocument)bd.Goods[0].D44.DocumentList.CreateAndAddNewRecord();
            document.INUMER.Value = "SF-1";
            document.IDATA.Value = new DateTime(2026, 12, 1);
            ((Container)bd.Goods[0].D31.ContainersList.CreateAndAddNewRecord()).ContainerNumber.Value = "MSCU1234567";
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            // The second good is bare except for box 38. The reopen can then show that each goods
            // row keeps its own values and that the container stays with the first good.
            bd.Goods[1].D38.Value = 7m;
            bd.ToArchiveAsync().Wait();
            // D07 is the identity the BD was saved under; every later Open and archive read uses
            // it.
            var identity = bd.Header.D07.D07.Value;

            var again = Open(identity);
            Assert.False(again.IsNew);
            Assert.Equal("Pastaba", again.Header.Pastab.Value);
            Assert.Equal("UAB Bandymas", again.Header.D02.D02P1.Value);
            Assert.Equal("N380 SF-1", again.Goods[0].D441Text.Value);
            // Box 44 must come back with exactly one produced document, carrying the number and
            // date that were set.
            var reread = Assert.Single(again.Goods[0].D44.DocumentList);
            Assert.Equal("SF-1", reread.INUMER.Value);
            Assert.Equal(new DateTime(2026, 12, 1), reread.IDATA.Value);
            Assert.Equal("MSCU1234567", Assert.Single(again.Goods[0].D31.ContainersList).ContainerNumber.Value);
            // Containers belong to their good: the second good comes back with an empty containers
            // list.
            Assert.Empty(again.Goods[1].D31.ContainersList);
            Assert.Equal(new[] { 1, 2 }, again.Goods.Select(good => good.D321.Value));
            Assert.Equal(100.25m, again.Goods[0].D35.Value);
            Assert.Equal("84713000", again.Goods[0].D33.D33.Value);
            Assert.Equal(7m, again.Goods[1].D38.Value);

            // A copy from the archive or from the document open takes its boxes and goods under a
            // number of its own; saving it leaves the original as it was.
            var fromArchive = Open(null, DocumentEngineMode.Clone, new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Identity = identity, Mode = DocumentEngineMode.Read });
            // fromCurrent uses CloneRecord and copies the document already in memory, passed as
            // DataSource. Both calls pass a null identity with a source, so Open keeps their clone
            // mode instead of New.
            var fromCurrent = Open(null, DocumentEngineMode.CloneRecord, new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, DataSource = again });
            // Each copy must be new yet carry the header, the box 44 document and the second
            // good's box 38.
            foreach (var copy in new[] { fromArchive, fromCurrent })
            {
                Assert.True(copy.IsNew);
                Assert.Equal("UAB Bandymas", copy.Header.D02.D02P1.Value);
                Assert.Equal("SF-1", Assert.Single(copy.Goods[0].D44.DocumentList).INUMER.Value);
                Assert.Equal(7m, copy.Goods[1].D38.Value);
            }
            // Only the copy is changed and saved. The original must still read 100.25 afterwards,
            // so the copy shares no rows with it.
            fromCurrent.Goods[0].D35.Value = 1m;
            fromCurrent.ToArchiveAsync().Wait();
            // The copy is saved under a D07 number of its own, not over the original.
            Assert.NotEqual(identity, fromCurrent.Header.D07.D07.Value);
            Assert.Equal(100.25m, Open(identity).Goods[0].D35.Value);

            // A second save replaces the goods rows instead of adding to them.
            again.GoodFunctionRun(again.Goods[0], BdGoodOperationMode.DeleteAll);
            // again is saved after DeleteAll left it one good. Reopening finds a single good, so
            // the save replaced the two stored goods rows instead of appending to them.
            again.ToArchiveAsync().Wait();
            Assert.Single(Open(identity).Goods);

            // Deleted from the archive, a declaration takes its goods rows with it, and only its own.
            DocumentRowMapper.Read<arch_01>(MuitineApplication.Environment, identity).Delete();
            // ReadGoods selects arch_02 rows whose d07 matches the deleted identity, with id as
            // its last argument. None must remain.
            Assert.Empty(DocumentRowMapper.ReadGoods<arch_02>(MuitineApplication.Environment, nameof(arch_02.d07), identity, nameof(arch_02.id)));
            // The copy's two goods rows are still there, so the delete reached only rows with the
            // matching d07.
            Assert.Equal(2, DocumentRowMapper.ReadGoods<arch_02>(MuitineApplication.Environment, nameof(arch_02.d07), fromCurrent.Header.D07.D07.Value, nameof(arch_02.id)).Count);
        }

        [Fact]
        public void LogicControlListsAMessageUnderItsBoxAndItsDoubleClickGoesToTheBox()
        {
            // These locals are set inside the step lambdas and asserted after RunMainWindow
            // returns, once the program has closed.
            BDDocument bd = null;
            string[] rows = null;
            bool focused = false;
            // The first step clicks the ribbon's Tuscias then NaujasBendrasisDokumentas to open a
            // new empty BD in the main window.
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    // A currency not in the rates list, on a new BD with its one good.
                    bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    // ZZZ is the currency code chosen because the rates list does not contain it.
                    bd.Header.D22.D22V.Value = "ZZZ";
                    // LogineKontrole runs the logic control for the active document and fills its
                    // message grid.
                    Ribbon.Click("LogineKontrole");
                },
                () =>
                {
                    // The message grid is found as the last visible DataGridView with a single
                    // column among all of the main window's controls.
                    var grid = All((Form)UiSystem.MainForm.NativeControl).OfType<DataGridView>().Last(item => item.Visible && item.Columns.Count == 1);
                    // Each row's first cell is read as text. Convert.ToString gives an empty
                    // string for a null cell, so every row yields a string.
                    rows = grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[0].Value)).ToArray();
                    // Finds the row whose text starts with the box name D22V and takes the display
                    // rectangle of its only cell.
                    var cell = grid.GetCellDisplayRectangle(0, Array.FindIndex(rows, text => text.StartsWith("D22V")), false);
                    // Double-clicks 20 pixels into that cell, halfway down, through the
                    // DoubleClick helper, which sends the mouse messages straight to the grid.
                    DoubleClick(grid, new System.Drawing.Point(cell.X + 20, cell.Y + cell.Height / 2));
                },
                // The keys typed next go into the box's input.
                () => focused = Find<TextBox>((Control)Customs.GetActiveDocumentUiModelForm().GetControlByDocumentItemAndTabIndex(bd.Header.D22.D22V, 0).NativeControl).Focused);
            // The good's boxes its MDASA form doesn't show (D013, D15A, D17A) are not asked for.
            Assert.Equal(new[] { "D22V: " + global::Fendezo.Klevas.Lang.GetString("ReiksmesNeraKlasifikatoriuje") }, rows.Where(text => text.Contains(":")));
            // Read in the step after the double-click, so the focus had time to move to the box.
            Assert.True(focused);
        }

        [Fact]
        public void AnUnknownCurrencyOpensItsListOnceAndClosedUnpickedTheBoxKeepsItAndIsLeft()
        {
            BDDocument bd = null;
            TextBox input = null;
            // lists counts every list CloseLists closes. opened, left and kept are snapshots taken
            // in the second step and asserted after the program closes.
            int lists = 0, opened = 0;
            bool left = false;
            string kept = null;
            Timer closer = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    // Box 22's currency typed as ZZZ, not in the classifier, and the box left.
                    bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    // GetControlByDocumentItemAndTabIndex gives the box's wrapper, and Find digs
                    // the TextBox out of its native control.
                    input = Find<TextBox>((Control)Customs.GetActiveDocumentUiModelForm().GetControlByDocumentItemAndTabIndex(bd.Header.D22.D22V, 0).NativeControl);
                    input.Focus();
                    input.Text = "ZZZ";
                    // CloseLists starts before the Tab, so a list the picker opens for the unknown
                    // code is counted and closed rather than blocking the step.
                    closer = CloseLists(() => lists++);
                    // Tab, as the message loop hands it to the box.
                    var tab = Message.Create(input.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Tab, IntPtr.Zero);
                    // PreProcessMessage hands the key to WinForms' dialog-key handling, the path
                    // on which Tab moves the focus during the message loop.
                    input.PreProcessMessage(ref tab);
                },
                () =>
                {
                    // Read one step later, after the list had time to open and be closed.
                    left = !input.Focused;
                    // The count is copied here because lists keeps growing for as long as closer
                    // runs.
                    opened = lists;
                    // The document item, not the text box, must still hold ZZZ after the list was
                    // closed without a pick.
                    kept = bd.Header.D22.D22V.Value;
                    input.Text = "";
                });
            // Disposed only after RunMainWindow returns, so it stays active through every step.
            closer.Dispose();
            // Exactly one list opened: closing it without a pick did not open it again.
            Assert.Equal(1, opened);
            Assert.True(left);
            Assert.Equal("ZZZ", kept);
        }

        [Fact]
        public void ABdWindowClosedWithAnUnknownCurrencyInBox22Closes()
        {
            Form window = null;
            int lists = 0;
            Timer closer = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    var bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    var input = Find<TextBox>((Control)Customs.GetActiveDocumentUiModelForm().GetControlByDocumentItemAndTabIndex(bd.Header.D22.D22V, 0).NativeControl);
                    input.Focus();
                    input.Text = "ZZZ";
                    // The closer is running while the window closes, so any list the unknown
                    // currency opens would be counted. None is expected.
                    closer = CloseLists(() => lists++);
                    // The BD's window closed as by its close box.
                    window = ((Form)UiSystem.MainForm.NativeControl).ActiveMdiChild;
                    // Close goes through the form's closing path, which here must neither open the
                    // currency list nor stop the close.
                    window.Close();
                },
                () => { });
            closer.Dispose();
            Assert.Equal(0, lists);
            // IsDisposed shows the close went through rather than being cancelled.
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void Box44GridTakesADocumentTypedIntoItsEmptyRow()
        {
            var bd = Open(null);
            var good = bd.Goods[0];
            UiThread.Run(() =>
            {
                // The box 44 list descriptor is built over the good and its DocumentList, then
                // initialized with the UI factory before its control is made.
                var descriptor = new global::Fendezo.Muitine.Customs.Bis.ProducedDocumentsUiModelListDescriptor(good, good.D44.DocumentList);
                descriptor.Initialize(UiSystem.Instance.Factory);
                // ShowList puts the grid in a visible form of its own, so the grid can begin cell
                // edits.
                using (var form = ShowList(descriptor.GetControl()))
                {
                    var grid = Find<DataGridView>(form);
                    // The number column is found by its localized header text, not by a fixed
                    // index.
                    var column = grid.Columns.Cast<DataGridViewColumn>().First(item => item.HeaderText == global::Fendezo.Klevas.Lang.GetString("Numeris")).Index;
                    // The last row is the grid's empty new row. Typing into it must create a
                    // record.
                    grid.CurrentCell = grid[column, grid.RowCount - 1];
                    var editor = BeginCellEdit(grid);
                    editor.Text = "SF-7";
                    // Moving the focus to the editor and then to the grid, followed by DoEvents,
                    // lets the grid commit the edit.
                    editor.Focus();
                    grid.Focus();
                    System.Windows.Forms.Application.DoEvents();
                    // After the commit the new record is row 0, and the empty new row has moved
                    // below it.
                    Assert.Equal("SF-7", grid[column, 0].FormattedValue);
                }
            });
            // The record reached the good's DocumentList with INUMER set, not just the grid.
            Assert.Equal("SF-7", Assert.Single(good.D44.DocumentList).INUMER.Value);
        }

        [Fact]
        public void TxtImportPutsTheFileGoodsIntoTheBdByItsImportFields()
        {
            var bd = Open(null);
            var file = Path.Combine(home, "prekes.txt");
            File.WriteAllLines(file, new[] { "84713000\tNesiojamas kompiuteris\t2.5\t2", "", "85171300\tTelefonas\t0.4\t0.3" });
            // Per the assertions below, the default import fields map column 1 to box 33, column 2
            // to the description in D312P1, column 3 to box 35 and column 4 to box 38.
            var engine = new BDGoodImportEngine(MuitineApplication.Environment, bd);
            engine.Options.FileName = file;
            engine.Options.FileEncoding = FileEncoding.UTF8;
            engine.Run();
            // The exception text becomes the failure message when IsError is true.
            Assert.False(engine.IsError, engine.Exception?.ToString());
            // Only the file's two goods are left: the new BD's empty good did not stay as a third.
            Assert.Equal(new[] { "84713000", "85171300" }, bd.Goods.Select(good => good.D33.D33.Value));
            Assert.Equal("Nesiojamas kompiuteris", bd.Goods[0].D31.D312.D312P1.Value);
            Assert.Equal(2.5m, bd.Goods[0].D35.Value);
            Assert.Equal(0.3m, bd.Goods[1].D38.Value);
            Assert.Equal(2, bd.Header.D05.Value);

            // The edited import fields are kept: the second import reads the code from column 2, its
            // separator is ";", and answered no, the goods there stay.
            var fields = engine.Options.ImportFieldsOrmCollection.Cast<ImportField>().ToList();
            fields[0].EilNr = 2;
            fields[1].EilNr = 1;
            // SaveImportFields stores the edited field list, so the new engine created below reads
            // the swapped columns.
            engine.Options.SaveImportFields();
            // One line, description first, then the code, separated by ";".
            File.WriteAllLines(file, new[] { "Spausdintuvas;84433210" });
            var again = new BDGoodImportEngine(MuitineApplication.Environment, bd);
            again.Options.FileName = file;
            // The separator selection and mark are set on the second engine's options before it
            // runs.
            again.Options.CurrentSeperatorSelection.Value = 2;
            again.Options.SeparatorMark = ";";
            // The engine's question is cancelled. The two goods already in the BD stay, and the
            // imported good is added after them as number 3.
            again.Options.ShowQuestionRequest += args => args.Cancel = true;
            again.Run();
            Assert.False(again.IsError, again.Exception?.ToString());
            Assert.Equal(new[] { 1, 2, 3 }, bd.Goods.Select(good => good.D321.Value));
            Assert.Equal("84433210", bd.Goods[2].D33.D33.Value);
            Assert.Equal("Spausdintuvas", bd.Goods[2].D31.D312.D312P1.Value);
        }

        [Fact]
        public void RibbonTabChangeLeavesTheFocusInTheDocumentBox()
        {
            UiThread.Run(() =>
            {
                // A bare MDI form holds a ribbon with two tabs and a child document form with one
                // wrapped text box.
                using (var main = new Form { IsMdiContainer = true, Size = new System.Drawing.Size(600, 400) })
                {
                    var ribbon = new WinFormsRibbon(new Panel());
                    ribbon.UiTabs.Add(new WinFormsRibbonTab(new TabPage { Text = "Dokumentas" }));
                    ribbon.UiTabs.Add(new WinFormsRibbonTab(new TabPage { Text = "Pildymas" }));
                    main.Controls.Add((Control)ribbon.NativeControl);
                    var document = new Form { MdiParent = main };
                    var box = new WinFormsTextBox(new TextBox());
                    document.Controls.Add((Control)box.NativeControl);
                    main.Show();
                    document.Show();
                    ((Control)box.NativeControl).Focus();
                    // DoEvents lets the focus settle on the box before the Leave counter is
                    // attached.
                    System.Windows.Forms.Application.DoEvents();
                    var left = 0;
                    // Attached only now, so any Leave counted comes from the tab change.
                    box.Leave += (sender, e) => left++;

                    // Setting SelectedIndex on the ribbon's TabControl switches tabs as a click on
                    // the second tab would.
                    Find<TabControl>(main).SelectedIndex = 1;
                    System.Windows.Forms.Application.DoEvents();

                    // The document's box keeps the focus and is not left, so a good stays active.
                    Assert.Equal(0, left);
                    Assert.True(((Control)box.NativeControl).Focused);
                    // Closed inside the using block, so the forms are gone before the UI thread
                    // run ends.
                    main.Close();
                }
            });
        }

        [Fact]
        public void BisPagesHoldTheGoodsAfterTheFirstAndFollowTheEnteredGood()
        {
            var bd = Open(null);
            // Four inserts from goods 0 to 3 give five goods, numbered 1 to 5.
            for (var i = 0; i < 4; i++)
                bd.GoodFunctionRun(bd.Goods[i], BdGoodOperationMode.Insert);
            var navigator = bd.Navigator;
            // Reset puts the navigator back at its start before the good indexes are set.
            navigator.Reset();

            // The first good is on the main form; the BIS pages begin with the second.
            navigator.GoodIndex = 2;
            // Good 2 is the first good on the BIS pages, so it lands on page index 1 and in its
            // FirstGood slot.
            Assert.Equal(1, navigator.BisPageIndex);
            Assert.Equal(2, navigator.BisDocument.FirstGood.D321.Value);
            // A good entered on the BIS pages becomes their current good (focused there).
            navigator.GoodIndex = 5;
            // BisGood follows GoodIndex: setting 5 makes good 5 current.
            Assert.Equal(5, navigator.BisGood.D321.Value);
            var page = navigator.BisDocument;
            // A BIS page has six good slots, and the current good must sit in one of them.
            Assert.Contains(navigator.BisGood, new[] { page.FirstGood, page.SecondGood, page.ThirdGood, page.FourthGood, page.FifthGood, page.SixthGood });
        }

        [Fact]
        public void PackageStripWidensForTheVdFormsOnceAGoodIsInTheVd()
        {
            UiThread.Run(() =>
            {
                // The package window for a new Bd is built and its control made before the manager
                // is prepared.
                var window = new MuitineDocumentCollectionUiModelForm(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
                window.Initialize(UiSystem.Instance.Factory);
                window.GetControl();
                var prepared = window.UiDispatcher.PrepareManagerAsync();
                // The prepare task is awaited by pumping DoEvents on the UI thread rather than
                // blocking it.
                while (!prepared.IsCompleted)
                    System.Windows.Forms.Application.DoEvents();
                var item = window.UiDispatcher.Documents[0];
                Assert.True(item.ManagerItem.PrepareData(null));
                var bd = (BDDocument)item.DataSource;
                // A second good is inserted and the item refreshed, so the width measured next is
                // taken before any good is in the VD.
                bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
                item.Refresh();
                // The dispatcher's control is the strip; its first child is the container holding
                // the document tabs.
                var strip = (IUiContainer)window.UiDispatcher.Control;
                var tabs = (IUiContainer)strip.UiControls.First();
                var before = item.Control.Width;

                // Ticking VDWAS puts the second good into the VD, and Refresh lets the item show
                // the VD's form buttons.
                bd.Goods[1].VDWAS.Value = true;
                item.Refresh();

                // The BD's tab grows by the VD's buttons and the strip's tabs keep all of it in view.
                Assert.True(item.Control.Width > before);
                // The tabs container must reach at least the item's right edge, so no part of the
                // widened tab is cut off.
                Assert.True(tabs.Width >= item.Control.Right);
            });
        }

        [Fact]
        public void RibbonMadeAgainLeavesTheFocusInTheBoxLastEntered()
        {
            UiThread.Run(() =>
            {
                using (var main = new Form { IsMdiContainer = true, Size = new System.Drawing.Size(600, 400) })
                {
                    var ribbon = new WinFormsRibbon(new Panel());
                    // addTabs is kept in a variable so the same two tabs can be added again after
                    // Clear.
                    Action addTabs = () =>
                    {
                        ribbon.UiTabs.Add(new WinFormsRibbonTab(new TabPage { Text = "Dokumentas" }));
                        ribbon.UiTabs.Add(new WinFormsRibbonTab(new TabPage { Text = "Pildymas" }));
                    };
                    addTabs();
                    main.Controls.Add((Control)ribbon.NativeControl);
                    // A document's page is a form inside the package window, as the goods page.
                    var document = new Form { MdiParent = main };
                    // The page is a borderless form with TopLevel false, so it can sit as a
                    // control inside the MDI child.
                    var page = new Form { TopLevel = false, FormBorderStyle = FormBorderStyle.None };
                    var first = new TextBox();
                    var second = new TextBox { Top = 30 };
                    page.Controls.Add(first);
                    page.Controls.Add(second);
                    document.Controls.Add(page);
                    main.Show();
                    document.Show();
                    page.Show();
                    // Focus goes to the first box, the ribbon tab is switched away and back, then
                    // the second box is focused. The second box is the one last entered when the
                    // ribbon is rebuilt.
                    first.Focus();
                    System.Windows.Forms.Application.DoEvents();
                    Find<TabControl>(main).SelectedIndex = 1;
                    System.Windows.Forms.Application.DoEvents();
                    Find<TabControl>(main).SelectedIndex = 0;
                    System.Windows.Forms.Application.DoEvents();
                    second.Focus();
                    System.Windows.Forms.Application.DoEvents();

                    // The menu is made again (as on entering a good): the box entered keeps the focus.
                    ribbon.UiTabs.Clear();
                    addTabs();
                    // DoEvents lets any focus changes caused by the rebuilt tabs run before the
                    // check.
                    System.Windows.Forms.Application.DoEvents();

                    Assert.True(second.Focused);
                    main.Close();
                }
            });
        }

        [Fact]
        public void VehiclesTypedIntoBox18ListAreKeptWithTheSavedBd()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The list as box 18's list button opens it.
                var descriptor = new global::Fendezo.Muitine.Customs.Bd.D18UiModelListDescriptor(bd.Header, bd.Header.D18.D18List);
                descriptor.Initialize(UiSystem.Instance.Factory);
                using (var form = ShowList(descriptor.GetControl()))
                {
                    var grid = Find<DataGridView>(form);
                    foreach (var number in new[] { "ABC123", "XYZ789" })
                    {
                        // Each number goes into the grid's empty new row. EndEdit commits it and
                        // DoEvents lets the row be added before the next number is typed.
                        grid.CurrentCell = grid[0, grid.RowCount - 1];
                        BeginCellEdit(grid).Text = number;
                        grid.EndEdit();
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            });
            // Box 21's list takes box 18's vehicles from its copy button.
            new global::Fendezo.Muitine.Customs.Bd.Bnd13.D21UiModelListDescriptor(bd.Header, bd.Header.D21.D21List).ActionFrom18or21();
            bd.ToArchiveAsync().Wait();

            var again = Open(bd.Header.D07.D07.Value);
            // Both lists come back with both numbers, in the order they were typed.
            Assert.Equal(new[] { "ABC123", "XYZ789" }, again.Header.D18.D18List.Select(item => item.Name));
            Assert.Equal(new[] { "ABC123", "XYZ789" }, again.Header.D21.D21List.Select(item => item.Name));
            // The reopened list's Bd points at the reopened document, not at the one that was
            // saved.
            Assert.Same(again, again.Header.D18.D18List.Bd);
        }

        [Fact]
        public void VehicleTxtImportReadsTheFileNumbersByItsDefaultField()
        {
            var file = Path.Combine(home, "transportas.txt");
            // Three lines with an empty one in the middle; the empty line gives no vehicle.
            File.WriteAllLines(file, new[] { "LKA111", "", "LKB222" });
            // The engine is given a fresh new BD; no import field is changed, so the default field
            // is used.
            var engine = new VehicleImportEngine(MuitineApplication.Environment, Open(null));
            engine.Options.FileName = file;
            engine.Run();
            Assert.False(engine.IsError, engine.Exception?.ToString());
            // Result holds the vehicles read from the file: two names, in file order.
            Assert.Equal(new[] { "LKA111", "LKB222" }, engine.Result.Select(item => item.Name));
        }

        /// <summary>
        /// Depth-first search that returns the parent itself when it is a T. Otherwise it returns
        /// the first match among its children, in Controls order, or null when there is none.
        /// Find&lt;Form&gt;(form) therefore returns the form itself.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            return parent as T ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Walks every descendant in pre-order, each child followed by its own descendants, without
        /// the parent itself. The walk is lazy and sees the controls present when it is enumerated.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        /// <summary>
        /// Closes each list a picker opens unpicked, as by Escape, telling of each.
        /// </summary>
        private static Timer CloseLists(Action opened)
        {
            // Every 300 ms each visible modal form is reported through opened and closed. ToArray
            // copies the matches first, because closing a form changes OpenForms while it would be
            // walked.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (sender, e) =>
            {
                // Visible and Modal together select forms shown with ShowDialog. The main window
                // and modeless forms are left open.
                foreach (var list in System.Windows.Forms.Application.OpenForms.OfType<Form>().Where(form => form.Visible && form.Modal).ToArray())
                {
                    opened();
                    list.Close();
                }
            };
            closer.Start();
            // Returned already running. The caller must Dispose it, or it keeps closing modal
            // forms in the steps that follow.
            return closer;
        }

        /// <summary>
        /// A double-click at the point as the X11 driver hands it to the control: the pointer there,
        /// then button down, up, double-click, up.
        /// </summary>
        private static void DoubleClick(Control control, System.Drawing.Point point)
        {
            // Cursor.Position takes screen coordinates, so the client point is converted with
            // PointToScreen before the messages are sent.
            Cursor.Position = control.PointToScreen(point);
            // WndProc is protected, so it is reached by reflection on Control and invoked on the
            // given control.
            var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // 0x201, 0x202, 0x203 and 0x202 are WM_LBUTTONDOWN, WM_LBUTTONUP, WM_LBUTTONDBLCLK and
            // WM_LBUTTONUP. wParam is 1 (MK_LBUTTON) for down and double-click and 0 for up.
            // lParam puts y in the high word and x in the low: point (25, 10) gives 10 << 16 | 25
            // = 655385.
            foreach (var message in new[] { 0x201, 0x202, 0x203, 0x202 })
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, message, (IntPtr)(message == 0x202 ? 0 : 1), (IntPtr)((point.Y << 16) | point.X)) });
        }

        /// <summary>
        /// A list's control shown filling a window of its own.
        /// </summary>
        private static Form ShowList(IUiControl list)
        {
            var form = new Form();
            var control = (Control)list.NativeControl;
            // Docked to fill, the list takes the whole new form. The form is shown modeless and
            // returned for the caller to dispose with using.
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>
        /// Starts the edit of the grid's current cell; the text box that edits it, once the grid shows it.
        /// </summary>
        private static TextBox BeginCellEdit(DataGridView grid)
        {
            // BeginEdit(false) starts editing the current cell without selecting its text.
            grid.BeginEdit(false);
            // Pumps messages at most 20 times, until a visible TextBox whose parent is the grid
            // exists. The cap stops the loop on a grid that never shows one.
            for (var i = 0; i < 20 && grid.Controls.OfType<TextBox>().All(box => box.Parent != grid || !box.Visible); i++)
                System.Windows.Forms.Application.DoEvents();
            // Last throws when the grid holds no TextBox at all. Otherwise it returns the last
            // one, normally the editor just shown.
            return grid.Controls.OfType<TextBox>().Last();
        }

        [Fact]
        public void TxtImportTakesTheSeparatorPickedAndTheColumnsTypedIntoItsFieldList()
        {
            var bd = Open(null);
            var file = Path.Combine(home, "prekes.txt");
            // Three lines, description then code, separated by ";".
            File.WriteAllLines(file, new[] { "Lygintuvas;85164000", "Trintuvas;85094000", "Dziovintuvas;85163100" });
            var engine = new BDGoodImportEngine(MuitineApplication.Environment, bd);
            engine.Options.FileName = file;
            UiThread.Run(() =>
            {
                // The import dialog's separator: TAB first and chosen, then "Other" picked and ";" typed.
                var controller = new BisImportUiModelController(UiSystem.Instance.Factory, engine.Options) { IsEditMode = true };
                controller.Initialize(UiSystem.Instance.Factory, engine.Options);
                using (var form = new Form())
                {
                    // Only the separator group is hosted, which is enough to test its radio
                    // buttons.
                    form.Controls.Add((Control)controller.SeparatorOptionGroup.NativeControl);
                    form.Show();
                    // The radio buttons in FlowLayoutPanel order: index 0 is TAB, index 1 the
                    // choice with a text box for a mark.
                    var options = Find<FlowLayoutPanel>(form).Controls.OfType<RadioButton>().ToList();
                    Assert.True(options[0].Checked);
                    Assert.False(controller.SeparatorTextBox.IsEditMode);
                    options[1].Checked = true;
                    // The separator text box becomes editable once the second option is checked,
                    // and not before.
                    Assert.True(controller.SeparatorTextBox.IsEditMode);
                }
                // The mark is then set on the options, as typing ";" into that box would do.
                engine.Options.SeparatorMark = ";";
                // Redaguoti's list: the code is read from column 2, the description from column 1.
                var fields = new ListEditForm { HideCommandsPannel = true };
                // A list editor over the import fields collection, in edit mode and without its
                // commands panel.
                fields.Initialize(new ListEditUiModelController(UiSystem.Instance.Factory, engine.Options.ImportFieldsOrmCollection) { IsEditMode = true });
                using (var form = (Form)fields.GetControl().NativeControl)
                {
                    form.Show();
                    var grid = Find<DataGridView>(form);
                    // The EilNr column is found by its header, which is the property's name.
                    var column = grid.Columns.Cast<DataGridViewColumn>().First(item => item.HeaderText == nameof(ImportField.EilNr)).Index;
                    foreach (var row in new[] { 0, 1 })
                    {
                        grid.CurrentCell = grid[column, row];
                        Assert.True(grid.BeginEdit(false));
                        // The text is 2 - row: row 0 (the code field) gets 2 and row 1 (the
                        // description field) gets 1.
                        grid.EditingControl.Text = (2 - row).ToString();
                        grid.EndEdit();
                    }
                }
            });
            // Run after the UI work has finished, so the engine reads the edits made in the
            // dialogs.
            engine.Run();
            Assert.False(engine.IsError, engine.Exception?.ToString());
            // Three goods in file order, each code taken from column 2.
            Assert.Equal(new[] { "85164000", "85094000", "85163100" }, bd.Goods.Select(good => good.D33.D33.Value));
            // The description of the third good comes from column 1 of the file's third line.
            Assert.Equal("Dziovintuvas", bd.Goods[2].D31.D312.D312P1.Value);
        }

        [Fact]
        public void TxtImportDialogShowsItsOptionsOnTheFirstClickOfItsButton()
        {
            // Only the engine's Options are needed; the dialog is built over them without running
            // an import.
            var options = new BDGoodImportEngine(MuitineApplication.Environment, Open(null)).Options;
            UiThread.Run(() =>
            {
                var controller = new BisImportUiModelController(UiSystem.Instance.Factory, options) { IsEditMode = true };
                var dialog = new BisImportUiModelForm();
                // The dialog form is initialized with the controller before its native form is
                // taken.
                dialog.Initialize(controller, false);
                using (var form = (Form)dialog.GetControl().NativeControl)
                {
                    form.Show();
                    ((Button)controller.ShowHideOptionsButton.NativeControl).PerformClick();
                    // The first click must show the options container and grow the client area to
                    // the larger height.
                    Assert.True(controller.OptionsContainer.Visible);
                    Assert.Equal(402, form.ClientSize.Height);
                    ((Button)controller.ShowHideOptionsButton.NativeControl).PerformClick();
                    // The second click hides the options again and shrinks the client area to the
                    // smaller height.
                    Assert.False(controller.OptionsContainer.Visible);
                    Assert.Equal(194, form.ClientSize.Height);
                }
            });
        }

        [Fact]
        public void AGoodsContainersListOpensFromItsBoxWithTheGoodsContainers()
        {
            // The first good of a new BD gets one container and has its box 31 containers flag
            // ticked on the next line.
            var good = Open(null).Goods[0];
            ((Container)good.D31.ContainersList.CreateAndAddNewRecord()).ContainerNumber.Value = "MSCU1234567";
            good.D31.D311SAR.Value = true;
            UiThread.Run(() =>
            {
                // Box 31's containers check box and button, as the goods part places them.
                var controller = new global::Fendezo.Muitine.Customs.Bd.Bis.BdBisGoodUiModelController(UiSystem.Instance.Factory, good);
                using (var form = new Form())
                {
                    form.Controls.Add((Control)controller.D311sar.NativeControl);
                    form.Show();
                    var shown = false;
                    // PerformClick on the button blocks while the containers dialog is open. This
                    // timer fires during that time, reads the dialog's grid and closes it, which
                    // lets the click return.
                    var timer = new Timer { Interval = 500 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        // The last open form is taken as the containers dialog.
                        var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                        var grid = Find<DataGridView>(dialog);
                        // Any column of the first row holding the container number counts, so the
                        // check does not depend on the column layout.
                        shown = Enumerable.Range(0, grid.ColumnCount).Any(column => Equals(grid[column, 0].FormattedValue, "MSCU1234567"));
                        dialog.Close();
                    };
                    timer.Start();
                    // Find<Button> takes the first button inside the hosted control, the one that
                    // opens the list.
                    Find<Button>(form).PerformClick();
                    timer.Dispose();
                    Assert.True(shown);
                }
            });
        }

        [Fact]
        public void FilesAttachedToABdComeBackWithTheSavedBd()
        {
            var file = Path.Combine(home, "invoice.pdf");
            // A short file starting with the PDF header text. Its bytes are compared with the
            // stored content after the reopen.
            File.WriteAllText(file, "%PDF-1.4");
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The list as the good's "Files" button opens it; Naujas, the file taken (as the
                // attach link does with the picked file) and the edit form's Issaugoti.
                var descriptor = new global::Fendezo.Muitine.Customs.Bd.D44AttachmentsUiModelListDescriptor(bd.Goods[0], bd.Header.AttachmentsList);
                descriptor.Initialize(UiSystem.Instance.Factory);
                // GetControl builds the descriptor's UI before a new record is started on it.
                descriptor.GetControl();
                Form form = null;
                // EditModeStarted hands over the edit form, which is kept so its Issaugoti button
                // can be clicked.
                descriptor.EditModeStarted += edit => form = (Form)edit.NativeControl;
                // OnNewRecord, called directly with null sender and args, opens the edit form for
                // a new attachment.
                descriptor.OnNewRecord(null, null);
                ((global::Fendezo.Muitine.Customs.BD.Goods.D44.D44Attachment)descriptor.CurrentEditRow).AttachTemplate(file);
                // The Issaugoti button is found by its text anywhere in the edit form.
                All(form).OfType<Button>().First(button => button.Text == "Issaugoti").PerformClick();
            });
            bd.ToArchiveAsync().Wait();

            var attachment = Assert.Single(Open(bd.Header.D07.D07.Value).Header.AttachmentsList);
            Assert.Equal("invoice.pdf", attachment.FileName.Value);
            // The file name and the content both come back. The content bytes are decoded as ASCII
            // to compare with the written text.
            Assert.Equal("%PDF-1.4", System.Text.Encoding.ASCII.GetString(attachment.Content));
        }

        [Fact]
        public void AdditionalUnitsTypedIntoTheUnitsListComeBackWithTheSavedBd()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The list as the good's Sarasas button opens it; Naujas, amount and unit typed, Issaugoti.
                var descriptor = new global::Fendezo.Muitine.Customs.BD.TemporaryData.AdditionalUnitsUiModelListDescriptor(bd.Goods[0], bd.Goods[0].D41.AdditionalUnits, false);
                descriptor.Initialize(UiSystem.Instance.Factory);
                descriptor.GetControl();
                Form form = null;
                descriptor.EditModeStarted += edit => form = (Form)edit.NativeControl;
                descriptor.OnNewRecord(null, null);
                var boxes = All(form).OfType<TextBox>().ToList();
                // The amount box is told apart by its "0.00" start text, the unit box as the first
                // empty one.
                boxes.First(box => box.Text == "0.00").Text = "12.5";
                boxes.First(box => box.Text == "").Text = "KGM";
                // ValidateChildren pushes the typed texts into their bound items before Issaugoti
                // is clicked.
                form.ValidateChildren();
                All(form).OfType<Button>().First(button => button.Text == "Issaugoti").PerformClick();
            });
            bd.ToArchiveAsync().Wait();

            var unit = Assert.Single(Open(bd.Header.D07.D07.Value).Goods[0].D41.AdditionalUnits);
            Assert.Equal(12.5m, unit.Amount.Value);
            // The amount comes back as 12.5 and the unit code as KGM from the saved BD.
            Assert.Equal("KGM", unit.Units);
        }

        [Fact]
        public void CancelledNewCompanyOfBox2ListStartsNoFurtherAdd()
        {
            var bd = Open(null);
            // opened counts edit forms started by the descriptor. One is expected: Naujas's own.
            var opened = 0;
            UiThread.Run(() =>
            {
                // The list as box 2's list button opens it; Naujas, then the edit form's Cancel.
                var descriptor = new global::Fendezo.Muitine.Customs.Bd.BdHeaderCompanyUiModelListDescriptor(bd.Header, bd.Header.D02.List);
                descriptor.Initialize(UiSystem.Instance.Factory);
                descriptor.GetControl();
                descriptor.EditModeStarted += edit =>
                {
                    // From the second edit form on, CanCreateNewRecord is turned off, so an
                    // unwanted chain of adds ends instead of going on forever.
                    if (++opened > 1) descriptor.CanCreateNewRecord = false;
                    var form = (Form)edit.NativeControl;
                    // The timer clicks Cancel 300 ms after the edit form appears and disposes
                    // itself on its first tick.
                    var timer = new Timer { Interval = 300 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Dispose();
                        All(form).OfType<Button>().First(button => button.Text == "Cancel").PerformClick();
                    };
                    timer.Start();
                };
                // OnNewRecord gets grid edit args of type Add over the descriptor's grid contents,
                // as the grid passes them.
                descriptor.OnNewRecord(null, new global::Fendezo.Klevas.Core.Controls.Grid.UiGridEditEventArgs(global::Fendezo.Klevas.Core.Controls.Grid.UiGridEditOperationType.Add, descriptor.GridContents, null, null));
                // Pumps messages for about a second (20 × 50 ms), so the Cancel, and any further
                // add it could start, both happen before opened is checked.
                for (var i = 0; i < 20; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            });
            Assert.Equal(1, opened);
        }

        [Fact]
        public void CompanyTypedIntoBox2ListShowsInItsColumnsAndComesBackWithTheSavedBd()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The list as box 2's list button opens it; Naujas, EORI typed, Issaugoti.
                var descriptor = new global::Fendezo.Muitine.Customs.Bd.BdHeaderCompanyUiModelListDescriptor(bd.Header, bd.Header.D02.List);
                descriptor.Initialize(UiSystem.Instance.Factory);
                descriptor.GetControl();
                descriptor.EditModeStarted += edit =>
                {
                    // CanCreateNewRecord is turned off at once, so saving the record cannot lead
                    // on to another new one.
                    descriptor.CanCreateNewRecord = false;
                    var form = (Form)edit.NativeControl;
                    var timer = new Timer { Interval = 300 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Dispose();
                        // Visible text boxes in form order; the caption box comes first and the
                        // EORI box at index 1.
                        var boxes = All(form).OfType<TextBox>().Where(box => box.Visible).ToList();
                        // The EORI box follows its caption's box.
                        boxes[1].Text = "LT111111111";
                        // ValidateChildren moves the typed code into its item before Issaugoti.
                        form.ValidateChildren();
                        All(form).OfType<Button>().First(button => button.Text == "Issaugoti").PerformClick();
                    };
                    timer.Start();
                };
                descriptor.OnNewRecord(null, new global::Fendezo.Klevas.Core.Controls.Grid.UiGridEditEventArgs(global::Fendezo.Klevas.Core.Controls.Grid.UiGridEditOperationType.Add, descriptor.GridContents, null, null));
            });
            // Before any save, the list holds one company whose FImek_Kod is the typed code.
            Assert.Equal("LT111111111", Assert.Single(bd.Header.D02.List).FImek_Kod.Value);
            bd.ToArchiveAsync().Wait();

            var company = Assert.Single(Open(bd.Header.D07.D07.Value).Header.D02.List);
            Assert.Equal("LT111111111", company.FImek_Kod.Value);
            // After the reopen, the company record linked to the row carries the same code as its
            // EoriNo.
            Assert.Equal("LT111111111", company.Company.EoriNo.Value);
        }

        [Fact]
        public void Box1TakesTheDeclarationTypesAndItsListlessPickersOpenNoList()
        {
            // A declaration type Z is saved into the classifier table, which EnsureTable creates
            // if it is missing.
            var database = MuitineApplication.Environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(global::Fendezo.Muitine.Basic.Classification.DeklaracijuTipai.dekltip));
            database.Save(new global::Fendezo.Muitine.Basic.Classification.DeklaracijuTipai.dekltip { kodas = "Z" }, true);
            var bd = Open(null);
            // Box 1's D012 list must find Z by its key in the new BD.
            Assert.NotNull(bd.Header.D01.D012.GetRecordByKey("Z"));
            UiThread.Run(() =>
            {
                // D001's list button in the BD type dialog: it has no list, so nothing opens.
                var controller = new global::Fendezo.Muitine.Customs.Bd.BdTypeUiModelController(UiSystem.Instance.Factory, bd.Header) { IsEditMode = true };
                using (var form = new Form())
                {
                    // Only the D001 picker's edit control is hosted in the form.
                    form.Controls.Add((Control)controller.D001Picker.Edit.NativeControl);
                    form.Show();
                    // Clicking its list button must return without a modal list. If one opened,
                    // the click would block the test.
                    Find<Button>(form).PerformClick();
                }
            });
        }

        [Fact]
        public void NewBdAsksForItsTypeWhenTheTypeSettingsSaySo()
        {
            // Setting _AllwaysAskBDtype to 1 should make a new BD ask for its type.
            MuitineApplication.Environment.CustomsModule._AllwaysAskBDtype.Value = 1;
            string asked = null;
            UiThread.Run(() =>
            {
                var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New });
                // The dispatcher item is built over the package's first document, with null as its
                // second argument.
                var item = new global::Fendezo.Muitine.Customs.Bd.BdPackageManagerUiDispatcherItem(package.Documents[0], null);
                var timer = new Timer { Interval = 500 };
                // Fires while PrepareData is blocked by the dialog: it records the caption of the
                // last open form and closes it, so PrepareData can return.
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    asked = dialog.Text;
                    dialog.Close();
                };
                timer.Start();
                // As the package's window loads it: the document's requests are wired before it loads.
                Assert.True(package.Documents[0].PrepareData(item.AttachDocumentEvents));
                timer.Dispose();
            });
            // The dialog that was asked must carry the caption BdRinkinioTipas.
            Assert.Equal("BdRinkinioTipas", asked);
        }

        [Fact]
        public void Box20ListsTheDeliveryTermsAndTakesThePlaceFromBox2()
        {
            var database = MuitineApplication.Environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(global::Fendezo.Muitine.Basic.Classification.PristatymoSalygos.pristsal));
            // Delivery term FCA, with its name, is saved into the classifier table so box 20's
            // list has a row to show.
            database.Save(new global::Fendezo.Muitine.Basic.Classification.PristatymoSalygos.pristsal { kodas = "FCA", pavad = "Franco vezejas" }, true);
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // Box 20's list button, as the BD form's page places it.
                var page = new global::Fendezo.Muitine.Customs.Bd.BdDocumentUiModelController(UiSystem.Instance.Factory, bd).Bnd14UiModelController;
                var picker = (IUiPickerControl)page.D20KPicker;
                var listed = false;
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    var grid = Find<DataGridView>(dialog);
                    // Listed if the dialog has a grid and some row's first cell holds FCA.
                    listed = grid != null && Enumerable.Range(0, grid.RowCount).Any(row => Equals(grid[0, row].Value, "FCA"));
                    dialog.Close();
                };
                timer.Start();
                // PerformShowList opens the list modally; the timer above reads the list and
                // closes it.
                picker.PerformShowList();
                timer.Dispose();
                Assert.True(listed);

                // Its "from box 2" button takes the consignor's city as the place and keeps the terms.
                bd.Header.D20.D20K.Value = "FCA";
                // Box 2 gets a country and a city so the copy has a place to take.
                bd.Header.D02.Country.Value = "LT";
                bd.Header.D02.City.Value = "Vilnius";
                ((Button)page.CopyD20FromD2Button.NativeControl).PerformClick();
                Assert.Equal("FCA", bd.Header.D20.D20K.Value);
                // D20P gets box 2's city, and the terms code D20K is left as it was.
                Assert.Equal("Vilnius", bd.Header.D20.D20P.Value);
            });
        }

        [Fact]
        public void TransitBdsTirDateStandsBesideBox1sAdditionalDataButton()
        {
            var bd = Open(null);
            // D001 is set to TR before the page is built, so the page is built with the transit
            // layout and its TIR date.
            bd.Header.D001.Value = "TR";
            UiThread.Run(() =>
            {
                // Box 1's part, as the BD form's page places it.
                var page = new global::Fendezo.Muitine.Customs.Bd.BdDocumentUiModelController(UiSystem.Instance.Factory, bd).Bnd12UiModelController;
                // The part descriptor lays out the page's controls; GetControl creates them and
                // sets their bounds.
                var part = new global::Fendezo.Muitine.Customs.Bd.Bnd12UiModelDecriptor(page);
                part.Initialize(UiSystem.Instance.Factory);
                part.GetControl();
                var date = ((Control)page.DTIRDate.NativeControl).Bounds;
                var button = ((Control)page.AdditionalDataButton.NativeControl).Bounds;
                // The two rectangles must not overlap; both are printed in the failure message.
                Assert.False(date.IntersectsWith(button), date + " " + button);
            });
        }

        /// <summary>
        /// Box 28's "from box 2" button takes box 2's bank details, and with box 2 empty leaves the
        /// ones typed in box 28.
        /// </summary>
        [Fact]
        public void Box28KeepsItsBankAccountWhenBox2IsEmptyAndTakesBox2sOnceItIsFilled()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The page controller is built over the BD without showing it; its copy button is
                // clicked directly.
                var page = new global::Fendezo.Muitine.Customs.Bd.BdDocumentUiModelController(UiSystem.Instance.Factory, bd).Bnd14UiModelController;
                bd.Header.D08.D08P1.Value = "UAB Gavejas";
                // Box 8 gets a name and box 28 an account of its own while box 2 is still empty.
                bd.Header.D28.BankAccount.Value = "LT280000000000000028";
                ((Button)page.CopyD28FromD02Button.NativeControl).PerformClick();
                // With box 2 empty, the copy leaves box 28's account as typed.
                Assert.Equal("LT280000000000000028", bd.Header.D28.BankAccount.Value);

                bd.Header.D02.D02P1.Value = "UAB Siuntejas";
                // Box 2 now has a name and an account, so the copy has something to take.
                bd.Header.D02.BankAccount.Value = "LT020000000000000002";
                ((Button)page.CopyD28FromD02Button.NativeControl).PerformClick();
                // Box 28 now holds box 2's account.
                Assert.Equal("LT020000000000000002", bd.Header.D28.BankAccount.Value);
            });
        }

        [Fact]
        public void TemporaryBdkIsListedInItsArchiveWithItsColumnsAfterTheBdArchiveWasOpened()
        {
            // PDKT opens a temporary BDK, which is still a BDDocument.
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.PDKT, Mode = DocumentEngineMode.New });
            Assert.True(package.Documents[0].PrepareData(null));
            var bdk = (BDDocument)package.Documents[0].DataSource;
            // The company title in D02 is what the temporary archive must list after the save.
            bdk.Header.D02.Title1.Value = "UAB Laikinas";
            bdk.ToArchiveAsync().Wait();

            // The BD archive keeps the view it opened with where the temporary BDK archive (arch_01 too) looks for its own.
            new QueryEngine(MuitineApplication.Environment, new BDArchiveQuery()).Initialize();
            // Initialized after the BD archive query had set up its own view.
            var engine = new QueryEngine(MuitineApplication.Environment, new LaikinaArchiveQuery());
            engine.Initialize();
            // The temporary archive has columns of its own, not an empty setting.
            Assert.NotEmpty(engine.CurrentSetting.Columns);
            // One row, with the company title in its D02PFULLBD column.
            Assert.Equal("UAB Laikinas", Assert.Single(engine.Execute().Rows.Cast<System.Data.DataRow>())["D02PFULLBD"]);
        }

        [Fact]
        public void ImportBdkCopiedFromTheBdkArchiveKeepsItsKind()
        {
            // A BDK made by Naujas > NaujaBendrojiDeklaracija > IvezimoBD > Tuscias, saved.
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DKR, BdkType = "IM", Mode = DocumentEngineMode.New });
            Assert.True(package.Documents[0].PrepareData(null));
            var bdk = (BDDocument)package.Documents[0].DataSource;
            bdk.ToArchiveAsync().Wait();

            // PagalArchyva: the BDK archive's Sukurti asks for a DKR made from the row picked.
            var copy = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DKR, Mode = DocumentEngineMode.Clone, IsFromArchive = true,
                Source = new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DKR, BdkType = "", Identity = bdk.Header.D07.D07.Value, Mode = DocumentEngineMode.Read } });
            // The source args have an empty BdkType, so IM must come from the saved row and not
            // from the args.
            Assert.True(copy.Documents[0].PrepareData(null));
            var header = ((BDDocument)copy.Documents[0].DataSource).Header;
            Assert.Equal("IM", header.D001.Value);
            // Both the header's D001 and box 1's D011 hold the import type.
            Assert.Equal("IM", header.D01.D011.Value);
        }

        [Fact]
        public void TemplateCommandsCopyTheBoxesTheTemplateEditorKept()
        {
            // Pildymas > Funkcijos > SablonoNustatymai: box 33 checked, the page saved.
            UiThread.Run(() =>
            {
                var editor = new SablonEditor(MuitineApplication.Environment);
                editor.Initialize();
                // The editor loads the template settings, and BeginEdit opens them for change.
                editor.BeginEdit();
                var controller = new SablonasListUiModelController(UiSystem.Instance.Factory, editor);
                // UpdateScreenElements builds one check control per box from the editor.
                controller.UpdateScreenElements();
                // Only the control named after D33 is ticked.
                controller.BoxControls.Single(control => control.Name == nameof(BDGood.D33)).Value = true;
                // Saved, so the goods functions below read the kept box list.
                editor.Save();
            });

            var bd = Open(null);
            // Good 1 gets box 33 and box 35. Two inserts then give three goods, numbered 1 to 3.
            bd.Goods[0].D33.D33.Value = "84713000";
            bd.Goods[0].D35.Value = 12.5m;
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            bd.GoodFunctionRun(bd.Goods[1], BdGoodOperationMode.Insert);
            // ImportFirstTemplate copies only the ticked boxes from the first good: box 33 comes
            // across, box 35 stays 0.
            bd.GoodFunctionRun(bd.Goods[2], BdGoodOperationMode.ImportFirstTemplate);
            Assert.Equal("84713000", bd.Goods[2].D33.D33.Value);
            Assert.Equal(0m, bd.Goods[2].D35.Value);
            // The previous good gets another code, so ImportLastTemplate can be seen to copy from
            // it.
            bd.Goods[1].D33.D33.Value = "01012100";
            bd.GoodFunctionRun(bd.Goods[2], BdGoodOperationMode.ImportLastTemplate);
            Assert.Equal("01012100", bd.Goods[2].D33.D33.Value);
            // ImportTemplateForAll, run from good 3, sets box 33 of every good to good 3's code,
            // the first good's included. Box 35 and the numbering stay as they were.
            bd.GoodFunctionRun(bd.Goods[2], BdGoodOperationMode.ImportTemplateForAll);
            Assert.Equal(new[] { "01012100", "01012100", "01012100" }, bd.Goods.Select(good => good.D33.D33.Value));
            Assert.Equal(new[] { 12.5m, 0m, 0m }, bd.Goods.Select(good => good.D35.Value));
            Assert.Equal(new[] { 1, 2, 3 }, bd.Goods.Select(good => good.D321.Value));
        }

        [Fact]
        public void SealsTypedIntoTheSealsListComeBackWithTheSavedBd()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                // The list as box 44's AddedSeals button opens it; Naujas, then the number and the note typed in their cells.
                var descriptor = new global::Fendezo.Muitine.Customs.Bd.BdSealsUiModelListDescriptor(bd.Header, bd.Header.NctsMdasData.Seals);
                descriptor.Initialize(UiSystem.Instance.Factory);
                using (var form = ShowList(descriptor.GetControl()))
                {
                    var grid = Find<DataGridView>(form);
                    // type fills the current cell through its editor, commits it and pumps
                    // messages so the grid takes the value.
                    Action<string> type = text =>
                    {
                        BeginCellEdit(grid).Text = text;
                        grid.EndEdit();
                        System.Windows.Forms.Application.DoEvents();
                    };
                    foreach (var seal in new[] { "LT0001", "LT0002" })
                    {
                        // OnNewRecord adds a seal and leaves the current cell on its row, whose
                        // index is kept for the note column.
                        descriptor.OnNewRecord(null, null);
                        var row = grid.CurrentCell.RowIndex;
                        type(seal);
                        // The note goes in column 1 of the same row; the number went into the
                        // current cell.
                        grid.CurrentCell = grid[1, row];
                        type("n" + seal);
                    }
                }
            });
            bd.ToArchiveAsync().Wait();

            var seals = Open(bd.Header.D07.D07.Value).Header.NctsMdasData.Seals;
            // Seals come back in the order they were entered, with matching numbers and notes.
            Assert.Equal(new[] { "LT0001", "LT0002" }, seals.Select(item => item.SealNumber.Value));
            Assert.Equal(new[] { "nLT0001", "nLT0002" }, seals.Select(item => item.SealNote.Value));
        }

        [Fact]
        public void ValuationRowsAddedInTheMifWindowComeBackWithTheSavedBd()
        {
            var database = MuitineApplication.Environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(global::Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta));
            // USD is saved with the rate 1.25. A row of 150 in currency then comes back with Total
            // 150 / 1.25 = 120.
            database.Save(new global::Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta { kodas = "USD", pavad = "JAV doleris", kursaseur = 1.25m }, true);
            var bd = Open(null);
            bd.Header.D001.Value = "IM";
            // Box 1 is import and the distribute flag is on; the flag is checked again after the
            // reopen.
            bd.Header.MifRows.DistributeToGoods = true;
            UiThread.Run(() =>
            {
                // The window as the BD form's Mif button opens it; Naujas, sum and currency typed, Issaugoti in both.
                var mif = new global::Fendezo.Muitine.Customs.Bd.MIF.MIFUiModelForm();
                // The MIF window is initialized over the BD and shown modeless, so its list can
                // start edits.
                mif.Initialize(UiSystem.Instance.Factory, bd);
                var window = (Form)((IUiForm)mif.GetControl()).NativeControl;
                window.Show();
                // The list descriptor is reached through the concrete controller type.
                var list = ((global::Fendezo.Muitine.Customs.Bd.MIF.MIFUiModelController)mif.Controller).MifListDescriptor;
                Form form = null;
                list.EditModeStarted += edit => form = (Form)edit.NativeControl;
                list.OnNewRecord(null, null);
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                // A local pre-order walk like All. It is declared null first so the lambda can
                // call itself.
                all = parent => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
                var boxes = all(form).OfType<TextBox>().ToList();
                // The sum box is found by its "0.00" start text and the currency box as the first
                // empty one.
                boxes.First(box => box.Text == "0.00").Text = "150";
                boxes.First(box => box.Text == "").Text = "USD";
                form.ValidateChildren();
                // Issaugoti in the row's edit form first, then in the MIF window itself, so the
                // row reaches the header.
                all(form).OfType<Button>().First(button => button.Text == "Issaugoti").PerformClick();
                all(window).OfType<Button>().First(button => button.Text == "Issaugoti").PerformClick();
            });
            bd.ToArchiveAsync().Wait();

            var again = Open(bd.Header.D07.D07.Value);
            var row = Assert.Single(again.Header.MifRows);
            Assert.Equal(150m, row.TotalInCurrency.Value);
            // Total is the sum in currency converted by USD's saved rate.
            Assert.Equal(120m, row.Total);
            // The distribute flag survives the save as well.
            Assert.True(again.Header.MifRows.DistributeToGoods);
        }

        [Fact]
        public void PrintDialogShowsItsControlsWithinItsWindow()
        {
            var bd = Open(null);
            UiThread.Run(() =>
            {
                var form = new global::Fendezo.Muitine.Customs.Bd.Print.BdPrintUiModellForm(bd);
                form.Initialize(UiSystem.Instance.Factory);
                // The description beside the destination ends the print page's widest row.
                var description = (Control)((global::Fendezo.Muitine.Customs.Print.PrintUiModelController)form.Controller).DescriptionTextBox.NativeControl;
                var inside = false;
                var timer = new Timer { Interval = 500 };
                // While the dialog is open, the timer checks that the description's screen
                // rectangle lies wholly inside the dialog's client area, then closes the dialog.
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    inside = dialog.RectangleToScreen(dialog.ClientRectangle).Contains(description.RectangleToScreen(description.ClientRectangle));
                    dialog.Close();
                };
                timer.Start();
                // ShowDialog blocks until the timer has closed the dialog.
                UiSystem.ShowDialog(() => form.GetControl());
                timer.Dispose();
                Assert.True(inside);
            });
        }

        /// <summary>
        /// Runs the program, takes the steps a second apart in its main window, then closes it.
        /// </summary>
        private void RunMainWindow(params Action[] steps)
        {
            UiThread.Run(() =>
            {
                // Unlike the constructor's runner, this one turns off the splash screen so the
                // steps reach the main window directly.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                // Prepare returns the environment, and ConnectUser is asserted because each step
                // needs a logged-in user.
                var environment = (MuitineEnvironment)runner.Prepare();
                Assert.True(environment.ConnectUser());
                // PassedLicence.Leave acts on the prepared environment before the main window runs
                // its steps.
                PassedLicence.Leave(environment);
                // MainWindowSteps.Run runs the given steps in the program's main window.
                MainWindowSteps.Run(runner, environment, steps);
            });
        }

        /// <summary>
        /// The customs module's factory, cast to its concrete type to reach the active document and
        /// its form.
        /// </summary>
        private static global::Fendezo.Muitine.Customs.Module.CustomsModuleFactory Customs => (global::Fendezo.Muitine.Customs.Module.CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory;

        [Fact]
        public void RemovingTheVdShowsTheBdFormInsteadOfTheVd()
        {
            BDDocument bd = null;
            object shown = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    // What IsNaujoVd leaves: the good in the VD, its form shown.
                    bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    bd.Goods[0].VDWAS.Value = true;
                    // ShowVdForm is called as the program does once a good is in the VD.
                    bd.ShowVdForm(bd.Goods[0], EventArgs.Empty);
                },
                () => bd.VdDeleteAll(),
                () => shown = Customs.GetActiveDocumentUiModelForm());
            // After VdDeleteAll, run in the step before, the active form is the BD's own form
            // type.
            Assert.IsType<global::Fendezo.Muitine.Customs.Bd.BdDocumentUiModelForm>(shown);
        }

        [Fact]
        public void TransitBdFormShowsBeforeBox1sTransitCodeIsTyped()
        {
            Exception fault = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    // What choosing TR in the BD type form leaves: the form's boxes updated.
                    ((BDDocument)Customs.GetActiveMuitineDocument()).Header.D001.Value = "TR";
                    // The exception is caught into fault and asserted after the program closes, so
                    // it is not lost inside the UI loop.
                    try { Customs.GetActiveDocumentUiModelForm().ControlsDispatcher.UpdateFields(true); }
                    catch (Exception ex) { fault = ex; }
                });
            Assert.Null(fault);
        }

        [Fact]
        public void ABdBoxTheProgramTicksShowsTickedOnTheBdForm()
        {
            string box = null;
            bool? ticked = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    var form = Customs.GetActiveDocumentUiModelForm();
                    // Takes the first check box on the form bound to a boolean document item.
                    var checkBox = form.UiForm.GetIUiControls(true).OfType<WinFormsCheckBox>().First(control => control.BindingObject is DocumentItem<bool>);
                    var item = (DocumentItem<bool>)checkBox.BindingObject;
                    // The item's name is kept for the failure message.
                    box = item.Name;
                    // The item is flipped in code, not by a click, and UpdateFields(false) must
                    // carry the new value to the box.
                    item.Value = !item.Value;
                    form.ControlsDispatcher.UpdateFields(false);
                    ticked = ((CheckBox)checkBox.NativeControl).Checked == item.Value;
                });
            Assert.True(ticked, box);
        }

        [Fact]
        public void ABdWhoseBox7HoldsAQuoteIsListedAsAFavouriteInTheBdArchive()
        {
            var bd = Open(null);
            // The D07 number contains a double quote, and the favourites lookup must still match
            // it.
            bd.Header.D07.D07.Value = "LT\"07";
            bd.ToArchiveAsync().Wait();
            var engine = new QueryEngine(MuitineApplication.Environment, new BDArchiveQuery());
            engine.Initialize();
            ((global::Fendezo.Klevas.Core.Query.QueryTemplate)engine.QueryTemplateCore).Favorites.Set("LT\"07", true);
            var row = Assert.Single(engine.Execute().Rows.Cast<System.Data.DataRow>());
            // ISFAVORITE must be 1 for the quoted key. Convert.ToInt64 accepts whichever integer
            // type the driver returns.
            Assert.Equal(1L, Convert.ToInt64(row["ISFAVORITE"]));
        }

        [Fact]
        public void BdPageScrolledDownAndShownAgainAfterAnotherKeepsItsScrollBar()
        {
            Form page = null;
            global::Fendezo.Muitine.Core.Document.PackageManagerUiDispacherItem item = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    item = ((global::Fendezo.Muitine.Core.Document.MuitineDocumentUiModelForm)Customs.GetActiveDocumentUiModelForm()).DispacherItem;
                    page = (Form)item.Buttons[0].Form.UiForm.NativeControl;
                    // Maximum - LargeChange + 1 is the largest value a scroll bar reaches, so the
                    // page is scrolled to its bottom.
                    page.VerticalScroll.Value = page.VerticalScroll.Maximum - page.VerticalScroll.LargeChange + 1;
                    // Another page, visible but not active, is then shown; the next step shows the
                    // first page again.
                    item.Buttons.First(button => button.IsVisible && !button.IsActive).InitializeAndShowForm(null);
                },
                () => item.Buttons[0].InitializeAndShowForm(null),
                () => { });
            // Its scroll bar is back and reaches all of it.
            Assert.True(page.VerticalScroll.Visible);
            // A DisplayRectangle taller than the client area shows the page still scrolls over all
            // of its content.
            Assert.True(page.DisplayRectangle.Height > page.ClientSize.Height);
        }

        [Fact]
        public void NaujasOfTheBdArchiveOnlyOpensItsMenu()
        {
            // Starts as a non-null string, so a step that never ran would fail the Null check.
            object active = "none looked for";
            RunMainWindow(() => Ribbon.Click("BdArchyvas"),
                () =>
                {
                    var naujas = All((Form)UiSystem.MainForm.NativeControl).OfType<Button>().First(button => button.Text == "Naujas" && button.Visible);
                    // The visible Naujas button's protected OnClick is invoked by reflection, as a
                    // click would raise it.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(naujas, new object[] { EventArgs.Empty });
                },
                () => active = Customs.GetActiveMuitineDocument());
            // No document became active, so Naujas did no more than open its menu.
            Assert.Null(active);
        }

        [Fact]
        public void ACarGoodsDescriptionClickedOpensItsCarFormOnceWhichCancelledUnchangedAsksNothing()
        {
            // seen makes each modal form handled once, since the timer can tick again while a form
            // is still closing.
            var seen = new System.Collections.Generic.HashSet<Form>();
            int forms = 0, questions = 0;
            Timer closer = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    var bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    // A car tariff code in box 33, so entering the description opens the car form.
                    bd.Goods[0].D33.D33.Value = "8703231910";
                    var box = Find<TextBox>((Control)Customs.GetActiveDocumentUiModelForm().GetControlByDocumentItemAndTabIndex(bd.Goods[0].D31.D312.D312P1, 0).NativeControl);
                    // The X11 driver's static MouseState field, reached by reflection, to set the
                    // button state the click code reads.
                    var buttons = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                    // Each car form is left by Cancel, nothing changed in it (the click's button is up by
                    // then); a question is answered No.
                    closer = new Timer { Interval = 100 };
                    closer.Tick += (sender, e) =>
                    {
                        // The button state is cleared on each tick, so by the time the car form is
                        // handled no button is held.
                        buttons.SetValue(null, MouseButtons.None);
                        var form = System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(item => item.Visible && item.Modal);
                        if (form == null || !seen.Add(form))
                            return;
                        // A question has an &No button and is counted as one. Any other modal form
                        // is counted as a car form and left by its localized Cancel.
                        var no = All(form).OfType<Button>().FirstOrDefault(button => button.Text == "&No");
                        if (no != null)
                            questions++;
                        else
                            forms++;
                        var cancel = no ?? All(form).OfType<Button>().First(button => button.Text == global::Fendezo.Klevas.LangSys.GetString("Cancel"));
                        // Clicked from the window's queue: a question it opens is met by the next tick.
                        form.BeginInvoke(new Action(() => { cancel.Focus(); cancel.PerformClick(); }));
                    };
                    closer.Start();
                    // A left click on the description as Mono's X11 driver hands it on: the pointer over it
                    // with its button down, then its WM_LBUTTONDOWN.
                    Cursor.Position = box.PointToScreen(new System.Drawing.Point(5, 5));
                    // The left button is set down, WM_LBUTTONDOWN is sent to the box's WndProc at
                    // (5, 5) with lParam 5 << 16 | 5, and the button is set up again.
                    buttons.SetValue(null, MouseButtons.Left);
                    typeof(TextBox).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(box, new object[] { Message.Create(box.Handle, 0x201, (IntPtr)1, (IntPtr)(5 << 16 | 5)) });
                    buttons.SetValue(null, MouseButtons.None);
                },
                () => { });
            closer.Dispose();
            // One car form and no question were counted.
            Assert.Equal(new[] { 1, 0 }, new[] { forms, questions });
        }

        [Fact]
        public void ACarAddedOnTheBisPageShowsItsComposedTextInBox31OnceItsFormIsSaved()
        {
            BDDocument bd = null;
            TextBox box = null;
            // The box a good's item shows in, on the page that shows the good.
            Func<object, TextBoxBase> boxOf = item => System.Windows.Forms.Application.OpenForms.Cast<Form>().SelectMany(All)
                .OfType<TextBoxBase>().First(control => (WinFormsControl<TextBoxBase>.GetWrapper(control) as IUiBindableControl)?.BindingObject == item);
            // The saver clicks Issaugoti on the last visible modal form, queued with BeginInvoke
            // so the click runs from that form's message loop.
            var saver = new Timer { Interval = 200 };
            saver.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<Form>().LastOrDefault(item => item.Visible && item.Modal);
                var save = form == null ? null : All(form).OfType<Button>().FirstOrDefault(button => button.Text == "Issaugoti");
                save?.BeginInvoke(new Action(save.PerformClick));
            };
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () => { bd = (BDDocument)Customs.GetActiveMuitineDocument(); boxOf(bd.Goods[0].D33.D33).Focus(); },
                () => Ribbon.Click("IterptiPreke"),
                () => bd.ShowBdBisForm(null, EventArgs.Empty),
                () => boxOf(bd.Goods[1].D33.D33).Focus(),
                // Ctrl+Insert on the BIS page, which rebuilds it.
                () => Ribbon.Click("IterptiPreke"),
                () =>
                {
                    var good = bd.Goods[2];
                    // The third good gets a car code, a model and a text template, with the
                    // caption filled in automatically.
                    good.D33.D33.Value = "8703231910";
                    good.D31.CarRecord.ModelOfCar.Value = "Golf 7";
                    good.D31.CarRecord.CarTextTemplate.Value = "VW [L02]";
                    good.D31.CarRecord.AutoFillCaption.Value = true;
                    box = (TextBox)boxOf(good.D31.D312.D312P1);
                    // Entered, the description opens the car form, left by Issaugoti.
                    saver.Start();
                    // Focus enters the description, which opens the car form; the saver saves it
                    // while Focus is still running.
                    box.Focus();
                    // Stopped once Focus returns, after the car form was saved.
                    saver.Stop();
                });
            saver.Dispose();
            // The document item and the box on screen both show the composed text.
            Assert.Equal(new[] { "VW Golf 7", "VW Golf 7" }, new[] { bd.Goods[2].D31.D312.D312P1.Value, box.Text });
        }

        [Fact]
        public void ImportBdkMadeFromTheOpenBdBecomesTheActiveDocument()
        {
            MuitineDocumentType? active = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () => Ribbon.Click("PagalEinamaji", "IvezimoBD"),
                () => { },
                () => active = Customs.GetActiveMuitineDocument()?.DocumentKind);
            // PagalEinamaji then IvezimoBD made a BDK from the open BD. After an empty step, the
            // active document's kind must be DKR.
            Assert.Equal(MuitineDocumentType.DKR, active);
        }

        [Fact]
        public void IsNaujoVdPutsTheTickedGoodInTheVdAndOpensIt()
        {
            BDDocument bd = null;
            string box = null;
            object shown = null;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasBendrasisDokumentas"),
                () =>
                {
                    bd = (BDDocument)Customs.GetActiveMuitineDocument();
                    // The first good is ticked for the VD before IsNaujoVd is clicked.
                    bd.Goods[0].VDWAS.Value = true;
                    // The goods dialog's OK once; an exception box is noted and closed, then the dialog.
                    var clicked = false;
                    var dialog = new Timer { Interval = 500 };
                    dialog.Tick += (sender, e) =>
                    {
                        // The timer tells the dialogs apart by caption. An exception box has its
                        // labels joined into box and is closed. The goods dialog gets one OK
                        // click, and is closed on any later tick if it is still open.
                        var last = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last();
                        if (last.Text.EndsWith("Exception", StringComparison.Ordinal))
                        {
                            box = string.Join(" ", All(last).OfType<Label>().Select(label => label.Text));
                            last.Close();
                        }
                        else if (last.Text == "Itraukti/pasalintiPrekesVD" && clicked)
                            last.Close();
                        else if (last.Text == "Itraukti/pasalintiPrekesVD")
                        {
                            clicked = true;
                            All(last).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                        }
                    };
                    dialog.Start();
                    // Clicked after this step, so that the steps go on while its dialog is open.
                    ((Form)UiSystem.MainForm.NativeControl).BeginInvoke(new Action(() =>
                    {
                        // The timer is disposed as soon as Ribbon.Click returns, so it cannot
                        // touch forms in later steps.
                        Ribbon.Click("IsNaujoVd");
                        dialog.Dispose();
                    }));
                },
                () => { },
                () => shown = Customs.GetActiveDocumentUiModelForm());
            // No exception box appeared while the VD was made.
            Assert.Null(box);
            Assert.IsType<global::Fendezo.Muitine.Customs.Vd.VdDocumentUiModelForm>(shown);
            // V10A1 counts the one good put into the VD.
            Assert.Equal(1, bd.VDHeader.V10A1.Value);
            // A direct MySQL connection to the test database, built from the base's Server and
            // Database.
            using (var connection = new MySqlConnector.MySqlConnection(Server + ";Database=" + Database))
            {
                connection.Open();
                // SHOW TABLES LIKE returns no row when no such table exists, so ExecuteScalar
                // gives null.
                Assert.Null(new MySqlConnector.MySqlCommand("SHOW TABLES LIKE 'BDDocument'", connection).ExecuteScalar());
            }
        }
    }
}
