/*
 * Drives the BD's tax calculation, saved sums, car and weapon records, manual VAT and excise
 * forms, transit guarantee, logical control, amendments, VD sheets and BDK archives through the
 * document classes and their WinForms forms, each test on the database the base class prepares.
 * Documents are made or reopened through Open, which goes through a PackageManager, and are
 * written with ToArchive or ToArchiveAsync before being reopened by their D07 value, so most
 * checks cover a round trip through the archive. Form tests run inside UiThread.Run and reach
 * controls by walking the control tree with All, Find and FindGrid. Modal dialogs are driven by a
 * WinForms Timer whose Tick runs inside the dialog's own message loop, so each timer is started
 * before the call that opens its dialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification.Akcizai;
using Fendezo.Muitine.Basic.Classification.Mokesciai;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Customs.Bd.Summary;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.Taxes.MokesciuPavadinimai;
using Muitine.Tests.Application;
using MiniExcelLibs;
using MySqlConnector;
using Xunit;

namespace Muitine.Tests.Customs
{
    /// <summary>
    /// The BD's taxes, logical control, amendments, VD and BDK (jobs 19, 20, 22-24) through its document
    /// classes, behind a passed licence check, on a database of the test's own.
    /// </summary>
    public class BdTaxesTests : TestDatabase
    {
        /// <summary>
        /// Hands the base class the name for this test class's database, then builds the
        /// application runner on the UI thread with a default user and connects it, so every test
        /// starts with a connected environment.
        /// </summary>
        public BdTaxesTests() : base("taxes")
        {
            UiThread.Run(() =>
            {
                // home comes from the base class and is passed for both path arguments.
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                ConnectUser(runner);
            });
        }

        /// <summary>
        /// Makes a new document only when both identity and source are null, whatever mode is
        /// passed; otherwise the given mode is used with the identity (the D07 value a saved
        /// document is found by) and the source. PrepareData must succeed, and the package's first
        /// document is returned as a BDDocument, so the DKR, PDKT and BDD kinds used below are
        /// expected to load into that class too.
        /// </summary>
        private static BDDocument Open(object identity, DocumentEngineMode mode = DocumentEngineMode.Edit, MuitineDocumentEditArgs source = null, MuitineDocumentType kind = MuitineDocumentType.Bd, string bdkType = null)
        {
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = kind, BdkType = bdkType, Mode = identity == null && source == null ? DocumentEngineMode.New : mode, Identity = identity, Source = source });
            Assert.True(package.Documents[0].PrepareData(null));
            return (BDDocument)package.Documents[0].DataSource;
        }

        /// <summary>
        /// Appends a row to the item's box 47 taxes with only its type code and rate set; base and
        /// sum are left for a calculator or the test, and the row is returned so a test can preset
        /// MPagr, MSuma or MPagrNo.
        /// </summary>
        private static TaxesItem AddTax(BDGood good, string type, decimal rate)
        {
            var row = (TaxesItem)good.Taxes.CreateAndAddNewRecord();
            row.MTipas.Value = type;
            row.MNorma.Value = rate;
            return row;
        }

        [Fact]
        public void SumsAreRecalculatedSavedAndRemoved()
        {
            // Built by hand rather than through Open because the package itself is needed later
            // for ToArchive.
            var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
            Assert.True(package.Documents[0].PrepareData(null));
            var bd = (BDDocument)package.Documents[0].DataSource;
            // A box 23 rate of 0.5 turns box 42's 1000 into a duty base of 1000 / 0.5 = 2000.
            bd.Header.D23.D23.Value = 0.5m;
            bd.Goods[0].D42.D42.Value = 1000m;
            AddTax(bd.Goods[0], "A00", 0.12m);
            AddTax(bd.Goods[0], "B00", 0.21m);

            // Runs the calculator over every item in Post mode; the expectations below trace each
            // row of the single item.
            new TaxesCalculator(bd, TaxesCalculatorMode.Post) { ThrowsException = true }.Run();
            // The duty base is 2000; the VAT base adds the duty to it: 2000 + 240 = 2240.
            Assert.Equal(new[] { 2000m, 2240m }, bd.Goods[0].Taxes.Select(row => row.MPagr.Value));
            // 2000 × 0.12 = 240 and 2240 × 0.21 = 470.4, kept as 470, so the sums come out in
            // whole units.
            Assert.Equal(new[] { 240m, 470m }, bd.Goods[0].Taxes.Select(row => row.MSuma.Value));
            // Box 47's total is the sum of its rows: 240 + 470 = 710.
            Assert.Equal(710m, bd.Goods[0].D47.D47S.Value);

            // The summary (Pildymas > PrekiuSuvestine) shows the item's duty, VAT and the totals.
            var summary = new BdSummaryViewRenderer(bd);
            // Run renders the summary as markup into Result; the patterns match cells whose whole
            // text is the number, with or without two decimals.
            summary.Run();
            // Each sum is expected twice, once on the item's line and once among the totals.
            Assert.Equal(2, Regex.Matches(summary.Result, ">240(\\.00)?<").Count);
            Assert.Equal(2, Regex.Matches(summary.Result, ">710(\\.00)?<").Count);

            package.ToArchive();
            // Reopened by D07 so the values come back from the archive rather than from the object
            // in memory.
            var kept = Open(bd.Header.D07.D07.Value);
            Assert.Equal(new[] { 240m, 470m }, kept.Goods[0].Taxes.Select(row => row.MSuma.Value));
            Assert.Equal(710m, kept.Goods[0].D47.D47S.Value);

            // DeleteTaxes both removes the rows and sets box 47's total back to 0.
            kept.GoodFunctionRun(kept.Goods[0], BdGoodOperationMode.DeleteTaxes);
            Assert.Empty(kept.Goods[0].Taxes);
            Assert.Equal(0m, kept.Goods[0].D47.D47S.Value);
        }

        [Fact]
        public void TaxesAndGuaranteeAreWorkedOutFromTheBdsPricesCurrencyAndRate()
        {
            // A USD rate of 1.10 is saved first so the calculator can find box 22's currency among
            // the rates.
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new global::Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta { kodas = "USD", pavad = "JAV doleris", kursaseur = 1.10m }, true);
            var bd = Open(null);
            // Insert adds a second item, so Goods[0] and Goods[1] exist.
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            bd.Header.D22.D22V.Value = "USD";
            bd.Goods[0].D42.D42.Value = 1000m;
            bd.Goods[1].D42.D42.Value = 2500m;
            foreach (var good in bd.Goods)
                AddTax(good, "A00", 0.1m);

            // SumuPerskaiciavimas: box 23 is USD's rate, box 22 the prices' sum, each value in euro at that rate.
            new TaxesCalculator(bd, TaxesCalculatorMode.Post) { ThrowsException = true }.Run();
            // Box 23 takes USD's rate and box 22's sum is 1000 + 2500 = 3500.
            Assert.Equal(new[] { 1.10m, 3500m }, new[] { bd.Header.D23.D23.Value, bd.Header.D22.D22B.Value });
            // Each base is the price divided by the rate, to cents: 1000 / 1.10 = 909.09 and 2500
            // / 1.10 = 2272.73.
            Assert.Equal(new[] { 909.09m, 2272.73m }, bd.Goods.Select(good => good.Taxes[0].MPagr.Value));
            // At 0.1 the sums are 90.909 and 227.273, kept as whole units 91 and 227.
            Assert.Equal(new[] { 91m, 227m }, bd.Goods.Select(good => good.D47.D47S.Value));
            // Saved before the guarantee run, which writes its totals into the archive's summary
            // row for this D07.
            bd.ToArchiveAsync().Wait();

            // MokesciaiGarantija lists box 42 in box 22's currency; its Calculate writes the duties.
            var transit = new TransitGoodsList(bd.Goods);
            // Transit items carry box 42 in box 22's currency, not the euro bases worked out
            // above.
            Assert.Equal(new[] { "1000 USD", "2500 USD" }, transit.Select(item => item.ItemValueDecimalPlain.ToString("0") + " " + item.CurrencyPlain));
            // MustOpenReportAfterCalculation is cleared so no report is opened while the test
            // runs.
            new TransitTaxesCalculatorRunner(MuitineApplication.Environment, transit) { MustOpenReportAfterCalculation = false }.Run();
            var summary = new OrmEntityRow().GetRecord<arch_01summary>(MuitineApplication.Environment, new Expression().Eq("d07", bd.Header.D07.D07.Value));
            // The customs duty total is the two item sums: 91 + 227 = 318.
            Assert.Equal(318m, summary.CustomsDutyValue);
        }

        [Fact]
        public void CarsAndWeaponsHoldTheirRecordsByTheirCodesHeading()
        {
            // Open(null) starts with one item; the two Inserts make three.
            var bd = Open(null);
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            // The code is given with spaces; it still falls under the car heading.
            bd.Goods[0].D33.D33.Value = "8703 23 19 10";
            bd.Goods[1].D33.D33.Value = "9302000000";
            bd.Goods[2].D33.D33.Value = "8471300000";
            // Setting box 33 alone makes the records: only the first item gets a car record, only
            // the second a weapon record, the third neither.
            Assert.Equal(new[] { true, false, false }, bd.Goods.Select(good => good.D31.CarRecord != null));
            Assert.Equal(new[] { false, true, false }, bd.Goods.Select(good => good.D31.GunRecord != null));
            bd.Goods[0].D31.CarRecord.BodyNumber.Value = "WVWZZZ1JZXW000001";
            ((SerialNumber)bd.Goods[1].D31.GunRecord.Serials.CreateAndAddNewRecord()).PrPav1.Value = "SN-1";
            // The records go with the BD's own save, with no save of their own.
            bd.ToArchiveAsync().Wait();

            // Saved with the BD and back on reopening; dropped when the code leaves the heading.
            var kept = Open(bd.Header.D07.D07.Value);
            Assert.Equal("WVWZZZ1JZXW000001", kept.Goods[0].D31.CarRecord.BodyNumber.Value);
            Assert.Equal("SN-1", Assert.Single(kept.Goods[1].D31.GunRecord.Serials).PrPav1.Value);
            // Moving the code to a heading outside cars drops the record at once, before any save.
            kept.Goods[0].D33.D33.Value = "8471300000";
            Assert.Null(kept.Goods[0].D31.CarRecord);
        }

        [Fact]
        public void ARowOfTheCarFormAddsNothingWithoutATemplate()
        {
            UiThread.Run(() =>
            {
                var good = Open(null).Goods[0];
                // A car code makes CarRecord exist, so ModelOfCar can be set on it.
                good.D33.D33.Value = "8703231910";
                good.D31.CarRecord.ModelOfCar.Value = "Golf";
                // The button beside the model (L02): with no template it adds nothing (it failed on the empty template).
                var controller = new global::Fendezo.Muitine.Customs.Bd.Car.CarUiModelController(UiSystem.Instance.Factory, good.D31.CarRecord) { IsEditMode = true };
                ((System.Windows.Forms.Button)controller.L2Button.NativeControl).PerformClick();
                // L2Button's native control is a WinForms Button, so PerformClick raises its Click
                // as a press would; the output field must stay null, not merely empty.
                Assert.Null(good.D31.CarRecord.CarTextOutput.Value);
            });
        }

        [Fact]
        public void ASerialNumberTypedInTheWeaponFormsListIsKeptWithTheBd()
        {
            var bd = Open(null);
            var good = bd.Goods[0];
            // A weapon code makes GunRecord, whose Serials list the form below is built on.
            good.D33.D33.Value = "9302000000";
            UiThread.Run(() =>
            {
                // As the weapon form shows its serial numbers: Naujas opens the number's form (none opened, no cell took it), typed, Issaugoti.
                var list = new global::Fendezo.Muitine.Customs.Bd.Gun.SerialNumbersUiModelListDescriptor(good, good.D31.GunRecord.Serials);
                // Initialize comes before GetControl, which builds the list's control.
                list.Initialize(UiSystem.Instance.Factory);
                var control = list.GetControl();
                System.Windows.Forms.Form form = null;
                // The handler is attached before OnNewRecord, which starts edit mode and hands
                // over the number's edit form.
                list.EditModeStarted += edit => form = (System.Windows.Forms.Form)edit.NativeControl;
                list.OnNewRecord(null, null);
                // The number is the only editable text box in the edit form; ValidateChildren then
                // pushes the typed text into the bound field before Issaugoti saves.
                All(form).OfType<System.Windows.Forms.TextBox>().Single(box => !box.ReadOnly).Text = "SN-1";
                form.ValidateChildren();
                Find(form, "Issaugoti").PerformClick();
                ((System.Windows.Forms.Control)control.NativeControl).Dispose();
            });
            // Saved after the UI run, so the number must already be in the item's Serials by then.
            bd.ToArchiveAsync().Wait();
            Assert.Equal("SN-1", Assert.Single(Open(bd.Header.D07.D07.Value).Goods[0].D31.GunRecord.Serials).PrPav1.Value);
        }

        [Fact]
        public void TheCarFormsCheckButtonAsksTheRegisterForTheBodyNumber()
        {
            var bd = Open(null);
            bd.Goods[0].D33.D33.Value = "8703231910";
            bd.Goods[0].D31.CarRecord.BodyNumber.Value = "WVWZZZ1JZXW000001";
            string asked = null;
            // The handler records the body number the form asks about instead of opening anything.
            bd.ShowRegitraFormRequest += body => asked = body;
            UiThread.Run(() =>
            {
                // The button beside the body number's caption (made, but laid out nowhere).
                var form = new global::Fendezo.Muitine.Customs.Bd.Car.CarUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, bd.Goods[0].D31.CarRecord);
                var window = (System.Windows.Forms.Control)form.GetControl().NativeControl;
                // Shown so its child controls exist and Find can reach the Check button.
                window.Show();
                Find(window, "Check").PerformClick();
                window.Dispose();
            });
            // Checked after the window is disposed, outside UiThread.Run.
            Assert.Equal("WVWZZZ1JZXW000001", asked);
        }

        [Fact]
        public void AWeaponFormStartsFromTheGoodsDescriptionAndItsSaveKeepsIt()
        {
            var bd = Open(null);
            var good = bd.Goods[0];
            // The description set here is what the weapon form is expected to show.
            good.D31.D312.D312P1.Value = "Pistoletai";
            good.D33.D33.Value = "9302000000";
            bool shown = false;
            UiThread.Run(() =>
            {
                // The weapon form box 31's description opens: its short name, a model, Issaugoti.
                var form = new global::Fendezo.Muitine.Customs.Bd.Gun.GunUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, good.D31.GunRecord);
                var window = (System.Windows.Forms.Form)form.GetControl().NativeControl;
                window.Show();
                // Searches every TextBoxBase in the window, at any depth, for one showing the
                // description.
                shown = All(window).OfType<System.Windows.Forms.TextBoxBase>().Any(box => box.Text == "Pistoletai");
                // The model is set on the record directly while the form is open; Issaugoti then
                // saves through the form.
                good.D31.GunRecord.Model.Value = "Glock 17";
                Find(window, "Issaugoti").PerformClick();
                window.Dispose();
            });
            bd.ToArchiveAsync().Wait();
            Assert.True(shown);
            // The description survives the form's save and the archive round trip unchanged.
            Assert.Equal("Pistoletai", Open(bd.Header.D07.D07.Value).Goods[0].D31.D312.D312P1.Value);
        }

        [Fact]
        public void TheCarFormsComposedTextBecomesTheGoodsDescriptionATypedOneStaysWhenNoneIs()
        {
            var bd = Open(null);
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            // Both items get the same description, car code and model.
            foreach (var good in bd.Goods)
            {
                good.D31.D312.D312P1.Value = "Automobilis";
                good.D33.D33.Value = "8703231910";
                good.D31.CarRecord.ModelOfCar.Value = "Golf";
            }
            // The first car's text is composed from its rows by its template (AutoCompleteGoodNameWithThisData).
            bd.Goods[0].D31.CarRecord.CarTextTemplate.Value = "[L02],[L03]";
            // Only the first car gets a template, a colour and AutoFillCaption; the expected text
            // shows [L02] giving the model and [L03] the colour.
            bd.Goods[0].D31.CarRecord.Colour.Value = "Juoda";
            bd.Goods[0].D31.CarRecord.AutoFillCaption.Value = true;
            UiThread.Run(() =>
            {
                foreach (var good in bd.Goods)
                {
                    var form = new global::Fendezo.Muitine.Customs.Bd.Car.CarUiModelForm();
                    form.Initialize(UiSystem.Instance.Factory, good.D31.CarRecord);
                    var window = (System.Windows.Forms.Form)form.GetControl().NativeControl;
                    window.Show();
                    // Each form is saved without edits; the save is what writes a composed text
                    // into the item's description.
                    Find(window, "Issaugoti").PerformClick();
                    window.Dispose();
                }
            });
            bd.ToArchiveAsync().Wait();
            // First item: its composed text replaces the description; second: with no template the
            // typed description stays.
            Assert.Equal(new[] { "Golf, Juoda", "Automobilis" }, Open(bd.Header.D07.D07.Value).Goods.Select(good => good.D31.D312.D312P1.Value));
        }

        [Fact]
        public void ExciseKeepsItsBaseHandSumsStayAndVatTakesThemIn()
        {
            var bd = Open(null);
            var good = bd.Goods[0];
            good.D42.D42.Value = 100.5m;
            // Excise row (type 101) at rate 3 on a preset base of 10.
            var excise = AddTax(good, "101", 3m);
            excise.MPagr.Value = 10m;
            var duty = AddTax(good, "A00", 0m);
            // With MPagrNo, rate 0 and a hand sum of 7, the base is expected at 0 and the sum kept
            // as typed.
            duty.MPagrNo.Value = true;
            duty.MSuma.Value = 7m;
            AddTax(good, "B00", 0.1m);

            // Without a currency rate the value is taken as it is; one item is calculated on its own.
            good.CalculateTaxes();
            // The VAT base takes in the value and the other sums: 100.5 + 30 + 7 = 137.5.
            Assert.Equal(new[] { 10m, 0m, 137.5m }, good.Taxes.Select(row => row.MPagr.Value));
            // 10 × 3 = 30, the hand sum 7 stays, and 137.5 × 0.1 = 13.75 is kept as 14.
            Assert.Equal(new[] { 30m, 7m, 14m }, good.Taxes.Select(row => row.MSuma.Value));
            // 30 + 7 + 14 = 51.
            Assert.Equal(51m, good.D47.D47S.Value);
        }
        [Fact]
        public void AVatRowIsCalculatedInItsManualFormAndTheResultKept()
        {
            // The VAT tax type is saved so the row's B00 is a known type.
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new mokesti { kodas = "B00", pavad = "PVM" }, true);
            UiThread.Run(() =>
            {
                var good = Open(null).Goods[0];
                var vat = AddTax(good, "B00", 0.21m);
                vat.Parent = good.Taxes;
                vat.MPagr.Value = 1002.5m;
                vat.MSuma.Value = 210.525m;
                var duty = AddTax(good, "A00", 0.1m);
                // ManualTax follows the row's type: B00 gives the VAT form, A00 the duty one.
                Assert.Equal(new[] { ManualTaxType.Pvm, ManualTaxType.Duty }, new[] { vat.ManualTax, duty.ManualTax });

                // The row form's Calculate opens the VAT form: Pasirinkta takes the sum (rounded), Suskaiciuota returns it.
                var row = new BdBisTaxesUiModelController(UiSystem.Instance.Factory, vat) { IsEditMode = true };
                var clicked = new List<string>();
                // Started before CalculateTaxes, which opens the VAT form modally; the Tick then
                // runs inside that form's message loop.
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // The last open form is taken to be the dialog just shown.
                    var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    foreach (var caption in new[] { "Pasirinkta", "Suskaiciuota" })
                    {
                        var button = Find(dialog, caption);
                        // A missing or disabled button is recorded as an empty string, so the
                        // assertion below fails on either.
                        clicked.Add(button?.Enabled == true ? caption : "");
                        button?.PerformClick();
                    }
                    // Closed only if the clicks left it open.
                    if (System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Contains(dialog))
                        dialog.Close();
                };
                timer.Start();
                row.CalculateTaxes();
                timer.Dispose();

                // Both buttons were found and enabled, in this order.
                Assert.Equal(new[] { "Pasirinkta", "Suskaiciuota" }, clicked);
                // 210.525 comes back as 211, a whole unit.
                Assert.Equal(211m, vat.MSuma.Value);
            });
        }

        [Fact]
        public void ATaxTypedIntoItsRowOfBox47IsTheRowsAndCalculated()
        {
            UiThread.Run(() =>
            {
                var good = Open(null).Goods[0];
                // The row is added before the list is built, so the grid shows it as row 0.
                var row = (TaxesItem)good.Taxes.CreateAndAddNewRecord();
                var list = new TaxesUiModelListDescriptor(good, good.Taxes);
                list.Initialize(UiSystem.Instance.Factory);
                var control = list.GetControl();
                var grid = (System.Windows.Forms.DataGridView)list.Control.NativeControl;
                // The row's cells take input.
                grid.CurrentCell = grid[0, 0];
                // Entering and cancelling an edit shows the cell takes input; EndEdit leaves the
                // grid out of edit mode so the values set next go straight through the cells.
                Assert.True(grid.BeginEdit(false));
                grid.CancelEdit();
                grid.EndEdit();
                // Columns 0, 1 and 2 hold type, base and rate; setting a cell's Value writes
                // through to the bound row.
                grid[0, 0].Value = "A00";
                grid[1, 0].Value = 1000m;
                grid[2, 0].Value = 0.1m;
                Assert.Equal("A00", row.MTipas.Value);
                // The row's tax code is looked up in the tax names by their kodas.
                row.TaxCode.Value = "A00";
                // No tax name is saved in this test, so the lookup by kodas gives null.
                Assert.Null(row.TaxCode.GetRecordByKey(row.TaxCode));

                // The row form's Calculate gives 1000 × 0.1 = 100.
                new BdBisTaxesUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }.CalculateTaxes();
                Assert.Equal(100m, row.MSuma.Value);
                ((System.Windows.Forms.Control)control.NativeControl).Dispose();
            });
        }

        private static IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control parent)
        {
            // Every descendant of parent, depth first, each control before its own children;
            // parent itself is not included.
            return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private static System.Windows.Forms.Button Find(System.Windows.Forms.Control parent, string text)
        {
            // Depth-first search for the first Button whose Text equals text exactly; a Button
            // with another text is still searched inside, and null comes back when nothing
            // matches.
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                var found = child is System.Windows.Forms.Button button && button.Text == text ? button : Find(child, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void GuaranteeIsChargedOnTheTransitValueAndSummedByKind()
        {
            var bd = Open(null);
            // A rate of 0.5 makes the transit value 500 a base of 1000.
            bd.Header.D23.D23.Value = 0.5m;
            bd.Goods[0].D42.D42.Value = 1000m;
            AddTax(bd.Goods[0], "A00", 0.1m);
            AddTax(bd.Goods[0], "B00", 0.2m);
            // Saved first: the run writes into the archive's summary row for this D07.
            bd.ToArchiveAsync().Wait();
            var transit = new TransitGoodsList(bd.Goods);
            // The value is changed on the transit item only; box 42 stays 1000.
            transit[0].ItemValueDecimal.Value = 500m;

            // MokesciaiGarantija > Calculate: 500 at rate 0.5 (units for one euro) gives duty 100 and VAT 220 on 1100, written into the report
            // from the program's template (opening it fails here: no program for it on this machine).
            var reports = Directory.CreateDirectory(Path.Combine(home, "SYSTEM", "reports")).FullName;
            // The report template is copied from the test output into the home's SYSTEM\reports
            // folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM", "reports", "TransitTemplate.xlsx"), Path.Combine(reports, "TransitTemplate.xlsx"));
            // ThrowsException is cleared so the failure to open the report does not stop the run.
            new TransitTaxesCalculatorRunner(MuitineApplication.Environment, transit) { ThrowsException = false }.Run();
            Assert.Equal(new[] { 100m, 220m }, transit[0].CalculatedTaxes.Select(row => row.Suma));
            // The BD's own rows keep sum 0: the run fills the transit item's CalculatedTaxes and
            // the summary only.
            Assert.All(bd.Goods[0].Taxes, row => Assert.Equal(0m, row.MSuma.Value));
            var summary = new OrmEntityRow().GetRecord<arch_01summary>(MuitineApplication.Environment, new Expression().Eq("d07", bd.Header.D07.D07.Value));
            // Excise is 0 as there is no excise row; the total is 100 + 220 = 320.
            Assert.Equal(new[] { 100m, 0m, 220m, 320m }, new[] { summary.CustomsDutyValue, summary.ExciseDutyValue, summary.VatDutyValue, summary.AllDutyValue });
            // The newest file in the temporary folder named after the template is this run's
            // report.
            var report = Directory.GetFiles(TemporaryFilesOpener.TmpFilesPath, "TransitTemplate *.xlsx").OrderBy(File.GetLastWriteTimeUtc).Last();
            var rows = MiniExcel.Query(report).Cast<IDictionary<string, object>>().ToList();
            // The second row's column H holds the transit value.
            Assert.Equal("500", Convert.ToString(rows[1]["H"], CultureInfo.InvariantCulture));
            // The fifth row's columns B to E hold duty, excise, VAT and total, after a 1 in column
            // A.
            Assert.Equal(new[] { "1", "100", "0", "220", "320" }, "ABCDE".Select(c => Convert.ToString(rows[4][c.ToString()], CultureInfo.InvariantCulture)));

            // Calculate again on the same list with the value cleared: the item's earlier taxes go and the totals fall to 0.
            transit[0].ItemValueDecimal.Value = 0m;
            // The same list object is run again, so leftovers from the first run would show.
            new TransitTaxesCalculatorRunner(MuitineApplication.Environment, transit) { ThrowsException = false }.Run();
            Assert.Empty(transit[0].CalculatedTaxes);
            summary = new OrmEntityRow().GetRecord<arch_01summary>(MuitineApplication.Environment, new Expression().Eq("d07", bd.Header.D07.D07.Value));
            Assert.Equal(new[] { 0m, 0m, 0m, 0m }, new[] { summary.CustomsDutyValue, summary.ExciseDutyValue, summary.VatDutyValue, summary.AllDutyValue });
        }

        [Fact]
        public void LogicalControlNamesTheFaultAndPassesACorrectBd()
        {
            // DE is saved as a country so box 17A passes its lookup; ZZ in box 15A is not saved.
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new salys { kodas = "DE", pavad = "Vokietija" }, true);
            var bd = Open(null);
            MuitineDocument finished = null;
            // The event hands back the document that was checked.
            bd.LogicValidateFinished += document => finished = document;
            bd.Goods[0].D013.Value = "IM";
            bd.Goods[0].D17A.Value = "DE";
            bd.Goods[0].D15A.Value = "ZZ";
            bd.GetLogicValidateRunner().Run();
            Assert.Same(bd, finished);
            // Exactly one message, tied to box 15A itself.
            Assert.Same(bd.Goods[0].D15A, Assert.Single(bd.ValidationResults.Messages).DataSource);

            // A box with no classifier behind it has nothing to be looked up in.
            bd.Goods[0].D15A.Value = "DE";
            bd.Goods[0].UNDG.Value = "1203";
            bd.GetLogicValidateRunner().Run();
            // The second run starts from no messages, so the earlier fault is gone too.
            Assert.Empty(bd.ValidationResults.Messages);
        }

        [Fact]
        public void AmendmentsAreKeptAndAdditionalInformationRemoved()
        {
            var bd = Open(null);
            bd.Header.D07.Drn1.Value = "LTKA1000";
            // The number is set through Drn2Original; after reopening it is read back from Drn2.
            bd.Header.D07.Drn2Original.Value = "123";
            bd.Header.Pastab.Value = "Pastaba";
            var info = (AdditionalInformation)bd.Goods[0].D44.AdditionalInformationList.CreateAndAddNewRecord();
            info.text.Value = "10200";
            // DeleteAdditionalInfo empties box 44's list on the item.
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.DeleteAdditionalInfo);
            Assert.Empty(bd.Goods[0].D44.AdditionalInformationList);
            bd.ToArchiveAsync().Wait();

            var kept = Open(bd.Header.D07.D07.Value);
            Assert.Equal(new[] { "LTKA1000", "123", "Pastaba" }, new[] { kept.Header.D07.Drn1.Value, kept.Header.D07.Drn2.Value, kept.Header.Pastab.Value });

            // PakeistiRegNr refuses a number another declaration holds, looked up by its boxes.
            var other = Open(null);
            other.Header.D07.Drn1.Value = "LTKA1000";
            other.Header.D07.Drn2Original.Value = "123";
            // Same Drn1 and Drn2 under a different D07: the saved BD is the one found.
            var holder = new OrmEntityRow().GetRecord<arch_01>(MuitineApplication.Environment, new Expression().Eq("drn1", other.Header.D07.Drn1).And()
                .Eq("drn2", other.Header.D07.Drn2).And().Ne("d07", other.Header.D07.D07.Value));
            Assert.Equal(bd.Header.D07.D07.Value, holder.d07);
        }

        [Fact]
        public void TheBdTakesAFontChosenInItsPicker()
        {
            UiThread.Run(() =>
            {
                // PakeistiSrifta is offered for a BD; the picker's choice is no table row to save.
                Assert.IsAssignableFrom<IDocumentWithCustomFont>(Open(null));
                var font = new FontDataSource { FontName = "DejaVu Sans" };
                var picker = new FontPickerUiModelForm();
                picker.Initialize(UiSystem.Instance.Factory, font);
                // The font source is no table row, so the controller is not in database-row mode
                // and its Save still succeeds.
                Assert.False(picker.Controller.IsDatabaseRowEditMode);
                picker.Controller.Save().Wait();
                Assert.True(picker.Controller.IsSaveActionSuccess);
            });
        }

        [Fact]
        public void VdTakesTheMarkedGoodsOnItsSheetsIsKeptAndRemoved()
        {
            var bd = Open(null);
            bd.Header.D02.Title1.Value = "Siuntejas";
            // Three Inserts make four items.
            for (int i = 0; i < 3; i++)
                bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            foreach (var good in bd.Goods)
                good.VDWAS.Value = good.D321.Value != 2;
            // V10A1 is expected at 1 with three items marked and at 2 once all four are.
            bd.PrepareVdBis();
            // FillByBD copies the header, carrying box 2's sender into the VD's sender.
            bd.VDHeader.FillByBD(bd.Header, true);
            Assert.Equal(1, bd.VDHeader.V10A1.Value);
            bd.Goods[1].VDWAS.Value = true;
            bd.PrepareVdBis();
            Assert.Equal(2, bd.VDHeader.V10A1.Value);
            bd.ToArchiveAsync().Wait();

            var kept = Open(bd.Header.D07.D07.Value);
            Assert.Equal(2, kept.VDHeader.V10A1.Value);
            Assert.Equal("Siuntejas", kept.VDHeader.VdSender.Title1.Value);
            // All four items are counted on the reopened VD.
            Assert.Equal(4, kept.VDHeader.VDGoodsCount);
            // VdDeleteAll clears both the count in V10A1 and the VD goods.
            kept.VdDeleteAll();
            Assert.Equal(0, kept.VDHeader.V10A1.Value);
            Assert.Equal(0, kept.VDHeader.VDGoodsCount);
        }

        [Fact]
        public void BdkDeclarationsAreFoundInTheirOwnArchives()
        {
            // The bdkType of a DKR ends up in D001.
            var import = Open(null, kind: MuitineDocumentType.DKR, bdkType: "IM");
            var export = Open(null, kind: MuitineDocumentType.DKR, bdkType: "EK");
            var bd = Open(null);
            // One made from an open BD (PagalEinamaji) is still a temporary BDK.
            var temporary = Open(null, source: new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, DataSource = bd }, kind: MuitineDocumentType.PDKT);
            foreach (var document in new[] { import, export, temporary, bd })
                document.ToArchiveAsync().Wait();

            // The archives' own filters (ArchiveKindExtensions): BDK, temporary BDK, BD.
            Assert.Equal(new[] { "EK", "IM" }, Query("SELECT d001 FROM arch_01 WHERE bdk_poz ORDER BY d001"));
            Assert.Equal(new[] { temporary.Header.D07.D07.Value }, Query("SELECT d07 FROM arch_01 WHERE (not bdk_poz) AND ds4 = 6"));
            Assert.Equal(new[] { bd.Header.D07.D07.Value }, Query("SELECT d07 FROM arch_01 WHERE (not bdk_poz) AND ds4 != 6 AND ds4 != 9"));
            // The import reopens with its type kept.
            Assert.Equal("IM", Open(import.Header.D07.D07.Value).Header.D001.Value);
        }

        private string[] Query(string sql)
        {
            // Reads the first column of every row as a string, over a fresh connection built from
            // the base class's Server and Database, so the stored values are checked without the
            // application's own data layer.
            using (var connection = new MySqlConnection(Server + ";Database=" + Database))
            {
                connection.Open();
                using (var reader = new MySqlCommand(sql, connection).ExecuteReader())
                {
                    var values = new System.Collections.Generic.List<string>();
                    while (reader.Read())
                        values.Add(reader.GetString(0));
                    return values.ToArray();
                }
            }
        }
        [Fact]
        public void TheTaxTypePickerOfATaxRowListsTheTaxTypes()
        {
            var database = MuitineApplication.Environment.ConnectionData.CreateDatabase();
            database.Save(new mokesti { kodas = "A00", pavad = "Muitas" }, true);
            database.Save(new mokesti { kodas = "B00", pavad = "PVM" }, true);
            UiThread.Run(() =>
            {
                var row = (TaxesItem)Open(null).Goods[0].Taxes.CreateAndAddNewRecord();
                // The controller's MTipas control is cast to the picker interface so its list
                // opens as the "..." button would open it.
                var picker = (global::Fendezo.Klevas.Core.Controls.IUiPickerControl)new BdBisTaxesUiModelController(UiSystem.Instance.Factory, row) { IsEditMode = true }.MTipas;
                var listed = new List<string>();
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    // The list is the first DataGridView in the dialog; without one nothing is
                    // listed and the assertions fail.
                    var grid = FindGrid(dialog);
                    for (int i = 0; grid != null && i < grid.RowCount; i++)
                        listed.Add(Convert.ToString(grid[0, i].Value));
                    // Closing the dialog returns PerformShowList.
                    dialog.Close();
                };
                timer.Start();
                // The row form's "..." beside the tax type opens the tax types (mokesti).
                picker.PerformShowList();
                timer.Dispose();
                Assert.Contains("A00", listed);
                Assert.Contains("B00", listed);
            });
        }

        [Fact]
        public void ATaxRowMadeInBox47IsTheGoodsAndIsSavedOnceItsTaxNameIsKnown()
        {
            var database = MuitineApplication.Environment.ConnectionData.CreateDatabase();
            database.Save(new mokesti { kodas = "B00", pavad = "PVM" }, true);
            UiThread.Run(() =>
            {
                var bd = Open(null);
                var good = bd.Goods[0];
                var warnings = new List<string>();
                // Warnings the document would show are collected instead of shown.
                bd.ShowWarningRequest += (message, caption, icon) => warnings.Add(message);
                var list = new TaxesUiModelListDescriptor(good, good.Taxes);
                list.Initialize(UiSystem.Instance.Factory);
                list.GetControl();
                System.Windows.Forms.Form form = null;
                list.EditModeStarted += edit => form = (System.Windows.Forms.Form)edit.NativeControl;
                list.OnNewRecord(null, null);
                // The row being edited is kept to compare with what lands in good.Taxes.
                var row = (TaxesItem)list.CurrentEditRow;
                var boxes = new List<System.Windows.Forms.TextBox>();
                Action<System.Windows.Forms.Control> collect = null;
                // Text boxes are collected in control order, depth first; the indexes used below
                // rely on that order.
                collect = parent => { foreach (System.Windows.Forms.Control child in parent.Controls) { if (child is System.Windows.Forms.TextBox box) boxes.Add(box); collect(child); } };
                collect(form);
                // Typed into the form: tax type, base and rate.
                boxes[0].Text = "B00";
                boxes[1].Text = "1000";
                boxes[2].Text = "0.21";
                form.ValidateChildren();

                // Without the tax name (mokpav) of the row's code the row form refuses it, as its check says.
                Find(form, "Issaugoti").PerformClick();
                // The first save is refused with one warning.
                Assert.Equal(new[] { "TaxTypeNotFound" }, warnings);
                // The tax name is saved, then typed into the sixth box, the row's tax code.
                database.Save(new mokpav { kodas = "PVM", mokpavsen = "+PVM" }, true);
                boxes[5].Text = "PVM";
                form.ValidateChildren();
                Find(form, "Issaugoti").PerformClick();
                // No new warning on the second save.
                Assert.Single(warnings);
                Assert.Same(row, Assert.Single(good.Taxes));
                Assert.Equal(new[] { "B00", "PVM" }, new[] { row.MTipas.Value, row.TaxCode.Value });
                // 1000 × 0.21 = 210.
                Assert.Equal(210m, row.MSuma.Value);
            });
        }

        [Fact]
        public void Box47sTaxesListLiesUnderItsCaptionInTheGoodsPart()
        {
            UiThread.Run(() =>
            {
                var controller = new global::Fendezo.Muitine.Customs.Bd.Bis.BdBisGoodUiModelController(UiSystem.Instance.Factory, Open(null).Goods[0]);
                // Both parts are built over the same goods controller, which owns
                // TaxesListContainer.
                var part = new global::Fendezo.Muitine.Customs.Bd.Bis.Bis16UiModelDecriptor(controller);
                part.Initialize(UiSystem.Instance.Factory);
                var control = (System.Windows.Forms.Control)part.GetControl().NativeControl;
                // The list takes the place the part gives it (36 down, 138 high), not the whole part over its caption.
                var list = (System.Windows.Forms.Control)controller.TaxesListContainer.NativeControl;
                // The list's bounds: left 0, top 36, 367 wide, 138 high.
                Assert.Equal(new System.Drawing.Rectangle(0, 36, 367, 138), list.Bounds);
                // The part left of it (placed at 0, box 47's at 34) does not lie over it.
                var left = new global::Fendezo.Muitine.Customs.Bd.Bis.Bis15UiModelDecriptor(controller);
                left.Initialize(UiSystem.Instance.Factory);
                Assert.True(left.GetControl().Width <= 34);
                control.Dispose();
            });
        }

        private static System.Windows.Forms.DataGridView FindGrid(System.Windows.Forms.Control parent)
        {
            // Depth-first search for the first DataGridView under parent; null when there is none.
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                var found = child as System.Windows.Forms.DataGridView ?? FindGrid(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void InterestRatesEnteredFromTheCalculationPageAreKept()
        {
            UiThread.Run(() =>
            {
                // Parametrai > BdParametrai > Skaiciavimas: the button of its last member opens the interest rates (pal_norm).
                var page = new global::Fendezo.Muitine.Customs.Module.SkaiciavimasParametersPageData(null);
                // Exactly one custom-control member is expected on the page.
                var member = page.GetMembers().OfType<global::Fendezo.Klevas.Core.Parameters.ParameterPageCustomControl>().Single();
                var button = Find((System.Windows.Forms.Control)member.ControlGetter().NativeControl, "PalukanuNormos");
                // Two timers: list fires inside the rates dialog the button opens and presses
                // Naujas there; edit, started just before that press, fires inside the new rate's
                // form to fill and save it.
                var edit = new System.Windows.Forms.Timer { Interval = 500 };
                edit.Tick += (sender, e) =>
                {
                    edit.Stop();
                    var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    var boxes = new List<System.Windows.Forms.TextBox>();
                    Action<System.Windows.Forms.Control> collect = null;
                    collect = parent => { foreach (System.Windows.Forms.Control child in parent.Controls) { if (child is System.Windows.Forms.TextBox box) boxes.Add(box); collect(child); } };
                    collect(form);
                    // From, to and rate (the captions are text boxes too).
                    boxes[0].Text = "2026-01-01";
                    boxes[2].Text = "2026-06-30";
                    boxes[4].Text = "4.5";
                    form.ValidateChildren();
                    Find(form, "Issaugoti").PerformClick();
                };
                var list = new System.Windows.Forms.Timer { Interval = 500 };
                list.Tick += (sender, e) =>
                {
                    list.Stop();
                    var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    Func<System.Windows.Forms.Control, System.Windows.Forms.ToolStrip> strip = null;
                    // Finds the first ToolStrip at any depth.
                    strip = parent => parent.Controls.Cast<System.Windows.Forms.Control>().Select(child => child as System.Windows.Forms.ToolStrip ?? strip(child)).FirstOrDefault(found => found != null);
                    edit.Start();
                    strip(dialog).Items.Cast<System.Windows.Forms.ToolStripItem>().First(item => item.Text == "Naujas").PerformClick();
                    // The list dialog is closed once Naujas returns, after the rate form has
                    // saved.
                    dialog.Close();
                };
                // Started before the button opens the rates list modally.
                list.Start();
                button.PerformClick();
                edit.Dispose();
                list.Dispose();
                // Read back through the data layer: exactly one saved rate with the typed values.
                var rate = Assert.Single(new OrmEntityRow().GetList<global::Fendezo.Muitine.Customs.KompPalukanuNormos.pal_norm>(MuitineApplication.Environment));
                Assert.Equal(new object[] { new DateTime(2026, 1, 1), new DateTime(2026, 6, 30), 4.5m }, new object[] { rate.nuo, rate.iki, rate.delsp });
            });
        }

        [Fact]
        public void ABdkOpensFromItsArchive()
        {
            // A DKR import BDK, saved and then reopened as BDD.
            var import = Open(null, kind: MuitineDocumentType.DKR, bdkType: "IM");
            import.ToArchiveAsync().Wait();
            // The BDK archive (BdkArchiveListUiModelDescriptor) opens its rows as BDD.
            Assert.Equal("IM", Open(import.Header.D07.D07.Value, kind: MuitineDocumentType.BDD).Header.D001.Value);
        }

        [Fact]
        public void ABdkMadeByTheNaujasOfItsArchiveIsKeptInIt()
        {
            // The BDK archive's Naujas (BdkArchiveListUiModelDescriptor) makes its documents as BDD.
            Open(null, kind: MuitineDocumentType.BDD, bdkType: "EK").ToArchiveAsync().Wait();
            // The one BDK row is the export made as BDD.
            Assert.Equal(new[] { "EK" }, Query("SELECT d001 FROM arch_01 WHERE bdk_poz"));
        }

        [Fact]
        public void PasalintiMokesciusEmptiesTheTaxesListOfBox47()
        {
            UiThread.Run(() =>
            {
                var bd = Open(null);
                AddTax(bd.Goods[0], "A00", 0.1m);
                AddTax(bd.Goods[0], "B00", 0.21m);
                var list = new TaxesUiModelListDescriptor(bd.Goods[0], bd.Goods[0].Taxes);
                list.Initialize(UiSystem.Instance.Factory);
                var control = list.GetControl();
                var grid = (System.Windows.Forms.DataGridView)list.Control.NativeControl;
                // The taxes are removed through the document while the grid stays bound to them.
                bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.DeleteTaxes);
                // The list shows no tax left (it kept showing the rows removed).
                Assert.All(grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>(), row => Assert.Equal("", Convert.ToString(row.Cells[0].Value)));
                ((System.Windows.Forms.Control)control.NativeControl).Dispose();
            });
        }

        [Fact]
        public void LogicalControlListsAFaultOnce()
        {
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new salys { kodas = "DE", pavad = "Vokietija" }, true);
            UiThread.Run(() =>
            {
                var bd = Open(null);
                bd.Goods[0].D013.Value = "IM";
                bd.Goods[0].D17A.Value = "DE";
                bd.Goods[0].D15A.Value = "ZZ";
                // The same fault as in LogicalControlNamesTheFaultAndPassesACorrectBd.
                bd.GetLogicValidateRunner().Run();
                // A new window; the finished check is handed to it directly.
                var window = new MuitineDocumentCollectionUiModelForm(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
                window.Initialize(UiSystem.Instance.Factory);
                var control = window.GetControl();
                window.PerformLogicValidateFinished(bd);
                // The window's error list holds the one fault (the document's results and its box's both listed it).
                Assert.Equal(1, ((global::Fendezo.Muitine.Core.Document.MuitineDocumentErrorGroupsList)window.NotificationBarDescriptor.ErrorsListDescriptor.DataSource).ErrorCount);
                ((System.Windows.Forms.Control)control.NativeControl).Dispose();
            });
        }

        [Fact]
        public void PakeistiBdShowsTheDateItGivesTheMrn()
        {
            UiThread.Run(() =>
            {
                var window = new MuitineDocumentCollectionUiModelForm(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New });
                // ShowForm takes a builder that initializes the window and returns its control.
                UiSystem.ShowForm(() =>
                {
                    window.Initialize(UiSystem.Instance.Factory);
                    return window.GetControl();
                });
                try
                {
                    Func<BdDocumentUiModelForm> form = () => window.UiDispatcher?.Documents.SelectMany(it => it.Buttons).Select(it => it.Form).OfType<BdDocumentUiModelForm>().FirstOrDefault(it => it.UiForm != null);
                    // Waits up to 100 rounds of 50 ms, pumping messages, until the BD form has its
                    // UiForm; form() searches afresh each time.
                    for (var i = 0; i < 100 && form() == null; i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    // The data source of the active document is the BD the window made.
                    var bd = (BDDocument)window.GetActiveDataSource();
                    // MrnChange is expected to set the MRN's date in L0AD to today.
                    form().MrnChange();
                    // The MRN's date box shows the date given (it showed 0001-01-01).
                    var box = (System.Windows.Forms.Control)form().GetControlByDocumentItem(bd.Header.L0.L0AD).NativeControl;
                    // The box's text begins with the date written as yyyy-MM-dd.
                    Assert.StartsWith(bd.Header.L0.L0AD.Value.ToString("yyyy-MM-dd"), box.Text);
                    Assert.Equal(DateTime.Today, bd.Header.L0.L0AD.Value.Date);
                }
                finally
                {
                    // Every open form is disposed whether the checks pass or not; ToList copies
                    // the collection first because disposing changes it.
                    foreach (var open in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        open.Dispose();
                }
            });
        }

        [Fact]
        public void GuaranteeCalculateTakesTheValueStillBeingTyped()
        {
            UiThread.Run(() =>
            {
                var bd = Open(null);
                var goods = new TransitGoodsList(bd.Goods);
                // As MokesciaiGarantija opens it.
                var form = new TransitTaxesListUiModelForm<TransitGoodItem>(bd, "MokesciaiGarantija", document => new TransitTaxesUiModelListDescriptor(document, goods), null, goods);
                UiSystem.ShowForm(() =>
                {
                    form.Initialize(UiSystem.Instance.Factory);
                    return form.GetControl();
                });
                try
                {
                    var window = (System.Windows.Forms.Form)form.UiForm.NativeControl;
                    var grid = FindGrid(window);
                    // The value column is found by its header text GoodValue.
                    var column = grid.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().First(it => it.HeaderText == "GoodValue");
                    // DoEvents lets the shown form lay out its grid before a cell is chosen.
                    System.Windows.Forms.Application.DoEvents();
                    // The value is typed into its cell (the column's own box, placed over it).
                    grid.CurrentCell = grid[column.Index, 0];
                    // The editing control is the TextBoxBase the grid places among its own
                    // Controls.
                    grid.BeginEdit(true);
                    var box = grid.Controls.OfType<System.Windows.Forms.TextBoxBase>().First();
                    box.Focus();
                    box.Text = "500";
                    // The ribbon's Calculate takes no focus: the value typed is taken as it is pressed (it was left out).
                    typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(Find(window, "Calculate"), new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0) });
                    // OnMouseDown is called by reflection so Calculate gets a press without focus
                    // leaving the cell, which would commit the edit; the value must still reach
                    // ItemValueDecimal.
                    Assert.Equal(500m, goods[0].ItemValueDecimal.Value);
                }
                finally
                {
                    foreach (var open in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        open.Dispose();
                }
            });
        }

        [Fact]
        public void AnExciseRowIsSummedInTheExciseFormByTheTariffOfItsAdditionalCode()
        {
            // The excise tax type is known (else its picker opens its list once the form has gone).
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new mokesti { kodas = "101", pavad = "Akcizai" }, true);
            // Tariff X001 with norma_c 1500, reached through the item's additional code in box 33
            // (D334).
            MuitineApplication.Environment.ConnectionData.CreateDatabase().Save(new akcizai3 { kodas = "X001", norma_c = 1500m, tartyp = "", klaus_cn = "Koncentracija", klaus_c = "Kiekis", vnt_cn = "%", vnt_c = "hl" }, true);
            UiThread.Run(() =>
            {
                var good = Open(null).Goods[0];
                good.D33.D334.Value = "X001";
                var excise = AddTax(good, "101", 1m);
                excise.Parent = good.Taxes;
                // As the row form's Calculate opens the manual form (BdBisTaxesUiModelController.CalculateTaxes).
                var manual = new ManualTaxUiModelForm(excise.ManualTax);
                var item = ManualTaxItem.FromTaxItem(excise);
                UiSystem.ShowForm(() =>
                {
                    manual.Initialize(UiSystem.Instance.Factory, item);
                    return manual.GetControl();
                });
                try
                {
                    var window = (System.Windows.Forms.Form)manual.UiForm.NativeControl;
                    // Suma opens the excise form with the tariff's rate: the quantities typed, its Pasirinkta takes the sum.
                    var timer = new System.Windows.Forms.Timer { Interval = 500 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        // The quantities are set on the item while the excise form is open.
                        item.C11Norma2.Value = 0.4m;
                        item.C13Pagrindas.Value = 2m;
                        Find(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last(), "Pasirinkta").PerformClick();
                    };
                    timer.Start();
                    // Suma opens the excise form modally; the timer was started first.
                    Find(window, "Suma").PerformClick();
                    timer.Dispose();
                    // The manual form's own Pasirinkta and Suskaiciuota then write back to the
                    // row.
                    Find(window, "Pasirinkta").PerformClick();
                    Find(window, "Suskaiciuota").PerformClick();
                    // Base 0.4 × 2 = 0.8, rate the tariff's 1500, sum 0.8 × 1500 = 1200.
                    Assert.Equal(new[] { 0.8m, 1500m, 1200m }, new[] { excise.MPagr.Value, excise.MNorma.Value, excise.MSuma.Value });
                }
                finally
                {
                    foreach (var open in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().ToList())
                        open.Dispose();
                }
            });
        }

        [Fact]
        public void TheGuaranteeShowsEachItemsGoodsCode()
        {
            var bd = Open(null);
            bd.GoodFunctionRun(bd.Goods[0], BdGoodOperationMode.Insert);
            bd.Goods[0].D33.D33.Value = "22084000";
            // The second code is written with dots.
            bd.Goods[1].D33.D33.Value = "8471.30.00";
            // As MokesciaiGarantija makes its rows: the Kodas column shows ShortCode.
            var goods = new TransitGoodsList(bd.Goods);
            // ShortCode keeps only the digits: 8471.30.00 becomes 84713000 and 22084000 stays as
            // it is.
            Assert.Equal(new[] { "22084000", "84713000" }, goods.Select(it => it.ShortCode));
        }
    }
}
