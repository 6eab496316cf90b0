/*
 * Tests archive storage, printing, reports and file opening, each on a database of the test's own
 * behind a passed licence. Most tests run inside UiThread.Run and first call Connect, which builds
 * a runner for a user code and passes it to ConnectUser; the code after that reaches the connected
 * environment through MuitineApplication.Environment. Dialogs are driven by a timer started just
 * before the blocking UiSystem.ShowDialog: its tick fires inside the dialog's modal loop, stops
 * the timer, reads or clicks what it needs and closes the dialog, so ShowDialog returns and the
 * test can assert. OpenedByTheDesktop puts an xdg-open script first on the PATH and returns the
 * argument that script received, so a test can check which file or address a feature handed to the
 * desktop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Print;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Core.Runners;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.ATR;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.Bd.Print;
using Fendezo.Muitine.Customs.Tir;
using Fendezo.Muitine.Customs.Tir.Print;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Reports.QueryReport;
using MiniExcelLibs;
using Muitine.Tests.Application;
using MySqlConnector;
using UglyToad.PdfPig;
using Xunit;

namespace Muitine.Tests.Archive
{
    /// <summary>
    /// Archives, printing and reports behind a passed licence check, on a database of the test's own.
    /// </summary>
    public class ArchivePrintTests : TestDatabase
    {
        public ArchivePrintTests() : base("arch")
        {
        }

        /// <summary>
        /// The user code defaults to 01; the removal test passes 00 and 01 and expects the removal
        /// command only for 00.
        /// </summary>
        private MuitineEnvironment Connect(string code = "01")
        {
            // The same home folder is passed for both paths, and the default user and password let
            // the runner log in without a login box.
            var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home) { ShowSplashScreen = false, DefaultApplicationUser = code, DefaultApplicationPassword = "slaptas" };
            return ConnectUser(runner, code);
        }

        /// <summary>
        /// Saves one TIR to the archive with only its number filled in. PrepareData must return
        /// true before the number is set, since the header fields are read after preparation;
        /// callers read the record's id from the returned header after ToArchive.
        /// </summary>
        private static TirDocument SaveTir(string number)
        {
            var document = (TirDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.Tir);
            Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Tir, DocumentLocation = MuitineDocumentLocation.archive, Mode = DocumentEngineMode.New }, true));
            document.Header.Tir_Nr.Value = number;
            document.ToArchive();
            return document;
        }

        [Fact]
        public void SelectedArchiveDocumentsAreSavedEachToItsPdfWithTheirData()
        {
            UiThread.Run(() =>
            {
                Connect();
                // One number is plain ASCII and the other holds Lithuanian letters, so the PDF
                // check below also shows those characters survive into the page text.
                var ids = new List<string> { SaveTir("XY12345678").Header.Tir_id.Value.ToString(), SaveTir("Žalgirio ąčęėįšųūž").Header.Tir_id.Value.ToString() };
                var folder = Directory.CreateDirectory(Path.Combine(home, "pdf")).FullName;

                // Print arguments are built from the archive ids alone, the creator is chosen by
                // Factory for those arguments, and the output folder is handed over before Run.
                var args = TirDocumentPrintArgs.FromList(ids);
                var creator = MuitineDocumentPdfCreator.Factory(MuitineApplication.Environment, args);
                creator.InitializeArguments(args, folder);
                creator.Run();

                Assert.False(creator.IsError, creator.Exception?.ToString());
                // Each PDF's pages are read with PdfPig and their text joined by spaces, giving
                // one string per file to search for the numbers.
                var texts = Directory.GetFiles(folder, "*.pdf").Select(file =>
                {
                    using (var pdf = PdfDocument.Open(file))
                        return string.Join(" ", pdf.GetPages().Select(page => page.Text));
                }).ToList();
                // Two files for two ids means each selected document went to a file of its own.
                Assert.Equal(2, texts.Count);
                Assert.Contains(texts, text => text.Contains("XY12345678"));
                Assert.Contains(texts, text => text.Contains("Žalgirio ąčęėįšųūž"));
            });
        }

        [Theory]
        [InlineData(MuitineDocumentType.TRN)]
        [InlineData(MuitineDocumentType.ATR)]
        [InlineData(MuitineDocumentType.BD)]
        [InlineData(MuitineDocumentType.DKR)]
        public void PrintDialogOfADocumentOpenedFromTheMenuShowsItsPage(MuitineDocumentType kind)
        {
            UiThread.Run(() =>
            {
                Connect();
                var document = MuitineDocumentHead.GetEmptyDocumentByType(kind);
                Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = kind, DocumentLocation = MuitineDocumentLocation.archive, Mode = DocumentEngineMode.New }, true));
                // Only the BD gets its first good's VDWAS flag set, and it is set before the print
                // form is built so the dialog is made with it.
                if (kind == MuitineDocumentType.BD)
                    ((BDDocument)document).Goods[0].VDWAS.Value = true;
                // A document that is neither a TirDocument nor an AtrDocument is cast to
                // BDDocument; any other class there throws InvalidCastException before a form is
                // shown.
                UiModelForm form = document is TirDocument tir ? new TirPrintUiModelForm(tir, TirDocumentPrintArgs.FromTir(tir))
                    : document is AtrDocument atr ? new AtrPrintUiModelForm(atr, AtrDocumentPrintArgs.FromAtr(atr))
                    : (UiModelForm)new BdPrintUiModellForm((BDDocument)document);
                form.Initialize(UiSystem.Instance.Factory);
                var controller = (PrintUiModelController)form.Controller;
                var shown = new List<string>();
                // ShowDialog below blocks, so this timer's tick runs inside the dialog's modal
                // loop; it stops itself first so it acts only once.
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // The dialog is taken as the last open form, the one ShowDialog just opened.
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    var destination = (Control)controller.DestinationComboBox.Control.NativeControl;
                    // The entry is shown only when the destination box is visible and sits on this
                    // dialog; otherwise an empty string goes in, which fails the comparison below.
                    shown.Add(destination.Visible && destination.FindForm() == dialog ? "shown" : "");
                    shown.AddRange(((ComboBox)controller.DestinationComboBox.Control.NativeControl).Items.Cast<object>().Select(item => item.ToString()));
                    // A BD offers the BD's sheets, a BDK the BDK's; the BD with a value declaration its sheets too.
                    if (document is BDDocument)
                        shown.AddRange(new[] { controller.PrintBdCheckBox, controller.PrintBdkCheckBox, controller.PrintVdCheckBox, controller.PrintAllVdCheckBox }
                            .Select(box => ((Control)box.NativeControl).FindForm() == dialog ? "sheets" : ""));
                    // Closing the dialog ends ShowDialog, so the timer is disposed and the
                    // collected values are checked.
                    dialog.Close();
                };
                timer.Start();
                UiSystem.ShowDialog(() => form.GetControl());
                timer.Dispose();

                // The four entries follow the order PrintBd, PrintBdk, PrintVd, PrintAllVd. A BD
                // expects every box but the BDK's on the dialog, a DKR only the BDK's, and TRN and
                // ATR add nothing because the sheet boxes are read only for a BDDocument.
                var sheets = kind == MuitineDocumentType.BD ? new[] { "sheets", "", "sheets", "sheets" } : kind == MuitineDocumentType.DKR ? new[] { "", "sheets", "", "" } : new string[0];
                // For example a DKR must give shown, PdfFailas, Printer, then empty, sheets,
                // empty, empty.
                Assert.Equal(new[] { "shown", "PdfFailas", "Printer" }.Concat(sheets), shown);
            });
        }

        [Fact]
        public void PrintDialogAcceptedWithThePdfPickedMakesThePdfThoughThePrinterWasPickedLastTime()
        {
            Assert.EndsWith(".pdf", OpenedByTheDesktop(() => UiThread.Run(() =>
            {
                Connect();
                // Storing Printer as the saved Destination sets up the previous choice that the
                // accepted PDF choice must override.
                new global::Fendezo.Muitine.Core.Parameters.MuitineEnvironmentParameter<string>(MuitineApplication.Environment, "Destination", "PrintPreview", "", nameof(PrintUiModelFormBase)).Value = "Printer";
                var document = MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.BD);
                Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, DocumentLocation = MuitineDocumentLocation.archive, Mode = DocumentEngineMode.New }, true));
                var form = new BdPrintUiModellForm((BDDocument)document);
                form.Initialize(UiSystem.Instance.Factory);
                var controller = (PrintUiModelController)form.Controller;
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // As picking PdfFailas in the destination box leaves it.
                    controller.DataSource.Destination = GridExportType.Pdf;
                    // A message shown on the way (this machine has no printer) is closed.
                    var message = new Timer { Interval = 5000 };
                    // The message timer closes whatever form is last open after five seconds, so a
                    // box shown during OnAcceptClick cannot block the test; it is disposed once
                    // the accept returns.
                    message.Tick += (_, __) => { message.Stop(); System.Windows.Forms.Application.OpenForms.OfType<Form>().Last().Close(); };
                    message.Start();
                    form.OnAcceptClick(null, EventArgs.Empty);
                    message.Dispose();
                    // The accept handler does not end the dialog here, so UiClose closes it and
                    // ShowDialog returns.
                    form.UiForm.UiClose();
                };
                timer.Start();
                UiSystem.ShowDialog(() => form.GetControl());
                timer.Dispose();
            })));
        }

        [Fact]
        public void PrintDialogListsTheUserTemplatesAndTheProgramOnesOfTheKind()
        {
            UiThread.Run(() =>
            {
                var environment = Connect();
                // A template named Knygele exists in both the user and the program folder, and
                // Programos only in the program folder.
                var user = Directory.CreateDirectory(Path.Combine(environment.UserDirectory, "Templates", "Tir")).FullName;
                var program = Directory.CreateDirectory(Path.Combine(environment.SystemReportsDirectory, "Tir")).FullName;
                File.WriteAllText(Path.Combine(user, "Knygele.docx"), "");
                File.WriteAllText(Path.Combine(program, "Knygele.docx"), "");
                File.WriteAllText(Path.Combine(program, "Programos.docx"), "");
                var document = (TirDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.Tir);
                Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Tir, DocumentLocation = MuitineDocumentLocation.archive, Mode = DocumentEngineMode.New }, true));
                var form = new TirPrintUiModelForm(document, TirDocumentPrintArgs.FromTir(document));
                form.Initialize(UiSystem.Instance.Factory);
                var texts = new List<string>();
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    var tabs = Descendants(dialog).OfType<TabControl>().First();
                    // The templates are read from the last tab, which is selected first.
                    tabs.SelectedIndex = tabs.TabCount - 1;
                    // DoEvents lets the tab switch be processed before the selected tab's controls
                    // are read.
                    System.Windows.Forms.Application.DoEvents();
                    texts.AddRange(Descendants(tabs.SelectedTab).Select(control => control.Text).Where(text => text != ""));
                    dialog.Close();
                };
                timer.Start();
                UiSystem.ShowDialog(() => form.GetControl());
                timer.Dispose();

                // Two entries, not three, shows the name found in both folders is listed once; the
                // extension is dropped, and sorting makes the check independent of list order.
                Assert.Equal(new[] { "Knygele", "Programos" }, texts.OrderBy(text => text));
            });
        }

        /// <summary>
        /// Depth-first walk that yields every child and its children but not the control itself.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        [Fact]
        public void ArchiveIsFilteredByParametersAndTheSavedQueryLoadsAgain()
        {
            UiThread.Run(() =>
            {
                Connect();
                SaveTir("XA0001");
                // The second number holds a quote and SQL text, so the filter test below shows the
                // value is passed as data.
                SaveTir("XB0002'; DROP TABLE tir_arc1; --");
                var engine = new QueryEngine(MuitineApplication.Environment, new TirQuery());
                engine.Initialize();
                // The unfiltered query returns both saved TIRs before any filter is added.
                Assert.Equal(2, engine.Execute().Rows.Count);

                engine.CurrentSetting.Filters.Add(new FilterExpression(engine.CurrentSetting, engine.Fields["TIR_NRHE"], "=", new FilterValue("XB0002'; DROP TABLE tir_arc1; --")));
                var parameters = new DbParametersList();
                // GenerateWhere fills the given parameter list while building the WHERE text, so
                // both can be checked separately.
                var where = engine.GetSqlGenerator().GenerateWhere(parameters);
                // The value's text must not appear in the SQL, only in a parameter, and executing
                // the query must return exactly that one row.
                Assert.DoesNotContain("XB0002", where);
                Assert.Contains(parameters, parameter => Equals(parameter.Value, "XB0002'; DROP TABLE tir_arc1; --"));
                Assert.Equal(new[] { "XB0002'; DROP TABLE tir_arc1; --" }, engine.Execute().Rows.Cast<System.Data.DataRow>().Select(row => row["TIR_NRHE"].ToString()));

                // NewProfileMode saves the current setting, filter included, as a new profile
                // whose file is named by its Guid under the engine's DataPath.
                var saved = new QuerySettingSaverData(engine) { NewProfileMode = true }.Save();
                Assert.True(File.Exists(Path.Combine(engine.DataPath, saved.Guid + ".xml")));
                var loaded = new QueryEngine(MuitineApplication.Environment, new TirQuery());
                loaded.Initialize();
                // A fresh engine loading that file returns one row, so the filter was stored with
                // the setting and applied again.
                loaded.SetCurrentSetting(loaded.LoadSettingFromFile(saved.Guid));
                Assert.Equal(1, loaded.Execute().Rows.Count);
            });
        }

        [Theory]
        [InlineData("00", true)]
        [InlineData("01", false)]
        public void OnlyAnAdministratorRemovesArchiveRecordsOlderThanADate(string user, bool offered)
        {
            UiThread.Run(() =>
            {
                Connect(user);
                SaveTir("OLD1");
                SaveTir("NEW1");
                // A direct MySQL connection to the test database moves OLD1's SYS_DAT to
                // 2020-01-01, so only that record lies before the cleaner's date.
                using (var connection = new MySqlConnection(Server + ";Database=" + Database))
                {
                    connection.Open();
                    new MySqlCommand("UPDATE tir_arc1 SET SYS_DAT = '2020-01-01' WHERE Tir_Nr = 'OLD1'", connection).ExecuteNonQuery();
                }
                // GetControl builds the list screen, which fills the header's actions drop-down
                // read on the next line.
                var list = new TirArchiveListUiModelDescriptor(args => null);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                Assert.Equal(offered, list.HeaderModel.ActionsButton.UiDropDownItems.OfType<IUiRibbonButton>().Any(item => item.Text == "RecordsRemovalByDate"));
                // For the user without the command nothing more is checked.
                if (!offered) return;

                var cleaner = new RecordsCleaner(new RecordsCleanerProperties { ArchiveRecordType = typeof(tir_arc1), DocumentType = MuitineDocumentType.Tir, DateTo = DateTime.Today });
                // Answering the cleaner's warning with Cancel false lets the removal go ahead
                // without a box.
                cleaner.ShowWarningRequest += (text, caption, icon, answer) => answer.Cancel = false;
                cleaner.Run();

                Assert.False(cleaner.IsError, cleaner.Exception?.ToString());
                var engine = new QueryEngine(MuitineApplication.Environment, new TirQuery());
                engine.Initialize();
                // Only NEW1 remaining means the record dated before today was removed and the one
                // saved today kept.
                Assert.Equal(new[] { "NEW1" }, engine.Execute().Rows.Cast<System.Data.DataRow>().Select(row => row["TIR_NRHE"].ToString()));
            });
        }

        [Fact]
        public void ASavedReportRunsOverTheArchiveRowsIntoItsFile()
        {
            UiThread.Run(() =>
            {
                Connect();
                SaveTir("XR0001");
                SaveTir("XR0002");
                var list = new TirArchiveListUiModelDescriptor(args => null);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                var template = Path.Combine(home, "template.xlsx");
                // MiniExcel writes the property name Numeris as the header row and the placeholder
                // as the one data row; the placeholder names the archive table's TIR_NRHE column.
                MiniExcel.SaveAs(template, new[] { new { Numeris = "{{tir_arc1.TIR_NRHE}}" } });
                // The template travels inside the report as Base64 and the query data names the
                // archive table by its type's full name.
                var report = new QueryReportEngine(MuitineApplication.Environment) { Name = "TIR", OutputType = GridExportType.Excel, TemplateData = Convert.ToBase64String(File.ReadAllBytes(template)) };
                report.QueryData.Add(new QueryReportData { QueryName = typeof(tir_arc1).FullName });
                report.Save();

                var form = new QueryReportRunUiModelForm();
                // The report is loaded back by the id Save gave it, through the report system
                // manager, and the run form builds its data from it.
                form.Initialize(UiSystem.Instance.Factory, ((MuitineReportSystemManager)MuitineApplication.Environment.ReportSystemManager).LoadReport(report.ReportId));
                var output = Path.Combine(home, "report.xlsx");
                DocumentGenerator.Generate(form.GetReportData(), template, output);

                // The output is read with its header row; each archive row fills one line under
                // Numeris, so the sorted numbers must be exactly the two saved.
                Assert.Equal(new[] { "XR0001", "XR0002" }, MiniExcel.Query(output, true).Cast<IDictionary<string, object>>().Select(row => row["Numeris"]?.ToString()).OrderBy(number => number));
            });
        }

        [Fact]
        public void TwoReportFilesAreJoinedIntoOne()
        {
            var first = Path.Combine(home, "first.xlsx");
            var second = Path.Combine(home, "second.xlsx");
            MiniExcel.SaveAs(first, new[] { new { Kodas = "A", Kiekis = 1 }, new { Kodas = "B", Kiekis = 2 } });
            MiniExcel.SaveAs(second, new[] { new { Kodas = "C", Kiekis = 3 } });

            // No environment is given; the joined file is written to home and its path comes back
            // in ResultFile.
            var runner = new ReportFilesJoinRunner(null, first, second) { SaveOutputTo = home };
            runner.Run();

            Assert.False(runner.IsError, runner.Exception?.ToString());
            var rows = MiniExcel.Query(runner.ResultFile, true).Cast<IDictionary<string, object>>().ToList();
            // A, B, C in that order means the first file's rows come before the second's under one
            // header.
            Assert.Equal(new[] { "A", "B", "C" }, rows.Select(row => row["Kodas"]?.ToString()));
        }

        [Fact]
        public void PrintDialogOwnsTheWindowItOpensSoItGetsTheKeyboardBack()
        {
            UiThread.Run(() =>
            {
                Connect();
                var document = MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.BD);
                Assert.True(document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, DocumentLocation = MuitineDocumentLocation.archive, Mode = DocumentEngineMode.New }, true));
                var form = new BdPrintUiModellForm((BDDocument)document);
                form.Initialize(UiSystem.Instance.Factory);
                Form dialog = null, owner = null;
                var timer = new Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // The print dialog is the last open form when the tick runs, before the second
                    // window is opened from it.
                    dialog = System.Windows.Forms.Application.OpenForms.OfType<Form>().Last();
                    // As printing shows its progress window from the dialog.
                    UiSystem.ShowDialog(() =>
                    {
                        var progress = new WinFormsForm();
                        ((Form)progress.NativeControl).Shown += (s, a) => { owner = ((Form)progress.NativeControl).Owner; progress.UiClose(); };
                        return progress;
                    });
                    dialog.Close();
                };
                timer.Start();
                UiSystem.ShowDialog(() => form.GetControl());
                timer.Dispose();

                // The window opened from the dialog must have the print dialog itself as its
                // owner.
                Assert.Same(dialog, owner);
            });
        }

        [Fact]
        public void AMadeFileIsOpenedByTheDesktopsOpener()
        {
            // The opener's action writes the file into TmpFilesPath under the given name; the test
            // expects the opener to hand that file's FilePath to xdg-open.
            var opener = new TemporaryFilesOpener(null, "opened-report.txt", () => File.WriteAllText(Path.Combine(TemporaryFilesOpener.TmpFilesPath, "opened-report.txt"), "report"));
            Assert.Equal(opener.FilePath, OpenedByTheDesktop(opener.Run));
        }

        /// <summary>
        /// Runs open with a stand-in for xdg-open on the PATH and gives the file it was handed.
        /// </summary>
        private string OpenedByTheDesktop(Action open)
        {
            // The script writes its first argument to a temporary file and then renames it, so the
            // polling loop never reads a half-written name.
            var bin = Path.Combine(home, "bin");
            var opened = Path.Combine(home, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + ".new' && mv '" + opened + ".new' '" + opened + "'\n");
            // Without the execute bit the script could not be run as a program.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            var path = System.Environment.GetEnvironmentVariable("PATH");
            // Putting the folder before the old PATH makes a lookup of xdg-open by name find this
            // script first; the finally block puts the old PATH back even if open throws.
            System.Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                open();
                // Polls at most 50 times, 100 ms apart, about five seconds; if the file never
                // appears, ReadAllText throws and the test fails.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    System.Threading.Thread.Sleep(100);
                // Trim drops the newline echo adds.
                return File.ReadAllText(opened).Trim();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AReportWhoseTemplateIsMissingLeavesNoEmptyFile()
        {
            // As the transit guarantee's report makes its file from SYSTEM/reports.
            var output = Path.Combine(home, "TransitTemplate 1.xlsx");
            // The template under home/SYSTEM/reports is never created, so Generate fails when it
            // reaches it.
            var report = new TemporaryFilesOpener(null, "TransitTemplate 1.xlsx", () => DocumentGenerator.Generate("excel",
                new global::Fendezo.Framework.Core.Reports.DataRootReportTemplate(new object()), Path.Combine(home, "SYSTEM", "reports", "TransitTemplate.xlsx"), output));
            // Both an IOException from Run and no file left at the output path are required.
            Assert.ThrowsAny<IOException>(() => report.Run());
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void AGoodsTaricLookUpOpensItsPageWithTheDesktopsOpener()
        {
            // As a good's tax list asks for its TARIC measures.
            Assert.Contains("Taric=0101210000", OpenedByTheDesktop(() => UiThread.Run(() =>
            {
                Connect();
                var bd = new BDDocument();
                bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New }, true);
                // The good's code set here is the value the address handed to the opener must
                // carry after Taric=.
                bd.Goods[0].D33.D33.Value = "0101210000";
                // The rectangle is left at its default, since only the search text and the good
                // are checked.
                TaricForm.Show(new DataSourceEventArgs(bd.Goods[0], default(System.Drawing.Rectangle)) { SearchText = "TARIC" });
            })));
        }

        [Fact]
        public void AnAttachmentsViewLinkOpensItsFileWithTheDesktopsOpener()
        {
            Assert.Equal("invoice.pdf", Path.GetFileName(OpenedByTheDesktop(() => UiThread.Run(() =>
            {
                Connect();
                File.WriteAllText(Path.Combine(home, "invoice.pdf"), "%PDF-1.4");
                var attachment = new global::Fendezo.Muitine.Customs.BD.Goods.D44.D44Attachment();
                // Only the file name is compared below, so the opened path may point to a copy of
                // the attached file.
                attachment.AttachTemplate(Path.Combine(home, "invoice.pdf"));
                var control = new AttachFileUserControl(attachment);
                control.Initialize(UiSystem.Instance.Factory);
                control.OnViewFile(null, EventArgs.Empty);
            }))));
        }

        [Fact]
        public void ARequestedDocumentsAnswerLinkOpensItsFileWithTheDesktopsOpener()
        {
            Assert.Equal("answer.pdf", Path.GetFileName(OpenedByTheDesktop(() => UiThread.Run(() =>
            {
                Connect();
                File.WriteAllText(Path.Combine(home, "answer.pdf"), "%PDF-1.4");
                var hx = (global::Fendezo.Muitine.IMdas.Hx.HxDocument)MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.H7);
                hx.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.H7, Mode = DocumentEngineMode.New }, true);
                // A new requested-document record is added to the declaration and its main answer
                // gets the file attached.
                var requested = (global::Fendezo.Muitine.IMdas.Hx.RequestedDocumentGroup)hx.Declaration.RequestedDocument.CreateAndAddNewRecord();
                requested.MainAnswerAttachment.AttachTemplate(Path.Combine(home, "answer.pdf"));
                var list = new global::Fendezo.Muitine.IMdas.RequestedDocumentsUiModelListDescriptor(hx, hx.Declaration.RequestedDocument);
                list.Initialize(UiSystem.Instance.Factory);
                // As the list's grid hands a click on the answer's name to its column.
                var name = list.Columns.Single(column => column.IsLink);
                name.LinkAction(name, requested);
            }))));
        }
    }
}
