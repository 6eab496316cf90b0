/*
 * Calculates customs taxes for each item of a transit goods list, then saves per-item and
 * per-declaration tax totals to summary records and can open an Excel report. RunAction calls
 * ExecuteCalculations, which runs one TaxesCalculator per item and stores its rows in that item's
 * CalculatedTaxes. FillHeadSummary and FillGoodsSummary then read CalculatedTaxes, so they must
 * run after the loop. Both group tax rows by the Mokest codes "+Muitas", "+Akc" and "+PVM", plus a
 * total over all rows. The declaration key d07 is read from the first item's Bd header.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.SqlTypes;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Framework.Core.Reports;
using Fendezo.Muitine.Core.Application;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports.Office;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class TransitTaxesCalculatorRunner : SimpleDataTaskRunner
    {
        private ApplicationEnvironmentCore applicationEnvironment;
        /// <summary>
        /// Defaults to true; when false, the Excel step is skipped but both summaries are still
        /// saved.
        /// </summary>
        public bool MustOpenReportAfterCalculation { get; set; } = true;

        public TransitTaxesCalculatorRunner(ApplicationEnvironmentCore environment, TransitGoodsList transitList) : base(environment)
        {
            applicationEnvironment = environment;
            TransitList = transitList;
        }

        public TransitGoodsList TransitList { get; private set; }

        protected override void RunAction()
        {
            ExecuteCalculations();
        }

        private void ExecuteCalculations()
        {
            foreach (var transitGood in TransitList)
            {
                var good = transitGood.GetGoodByTransitGoodRecord();
                LogBegin(Lang.GetString("CountingTaxesForGoodNo_", good.D321.Value), Decimal.Zero);

                // An item with zero value is logged and skipped. Its CalculatedTaxes is set to an
                // empty list, so the summaries record zeros for it.
                if ((decimal)transitGood.ItemValueDecimal == Decimal.Zero)
                {
                    LogMessage(Lang.GetString("GoodsPriceNotSpecified"), false);
                    transitGood.CalculatedTaxes = new TaxesOrmEntityList(new TaxesList());
                }
                else
                {
                    this.ExecuteCalculatorForGood(transitGood, good);
                }

                LogEnd("Ok");
            }

            LogMessage("Done calculating", false);

            this.FillHeadSummary();
            this.FillGoodsSummary();

            if (MustOpenReportAfterCalculation) this.OpenExcelReport();
        }

        private void ExecuteCalculatorForGood(TransitGoodItem transitGood, BDGood good)
        {
            // The calculator gets the transit item as well as its good and runs in TransitCalc
            // mode.
            var taxesCalculator = new TaxesCalculator(good, TaxesCalculatorMode.TransitCalc, null, transitGood);
            taxesCalculator.FromLogicValidate = false;

            AttachProgressEvents(taxesCalculator, false);
            // With exceptions turned off, the outcome is read from IsError and Exception below. A
            // failed item is logged and gets an empty tax list, so it counts as zero in the
            // summaries.
            taxesCalculator.ThrowsException = false;
            taxesCalculator.Run();

            if (taxesCalculator.IsError)
            {
                LogException(taxesCalculator.Exception);

                transitGood.CalculatedTaxes = new TaxesOrmEntityList(new TaxesList());
            }
            else
            {
                transitGood.CalculatedTaxes = new TaxesOrmEntityList(taxesCalculator.ResultData);
            }

            // The statistical value is copied onto the good whether or not the calculation
            // succeeded.
            good.NGarVerte.Value = transitGood.StatisticalValueDecimal.Value;
            taxesCalculator.Dispose();
        }

        private void OpenExcelReport()
        {
            var record = new TransitRecord(TransitList);
            var template = new DataRootReportTemplate(record);

            // The name embeds the current UTC time in the culture's default format, and ':' and
            // '/' are replaced with '_' because they cannot appear in a file name.
            var fileName = string.Format("TransitTemplate {0}.xlsx", DateTime.Now.ToUniversalTime()).Replace(':', '_').Replace('/', '_');
            // Generation is deferred in an Action and handed to TemporaryFilesOpener with the same
            // file name. It fills TransitTemplate.xlsx from SystemReportsDirectory with
            // TransitRecord data and writes the result under TmpFilesPath.
            var action = new Action(() =>
            {
                DocumentGenerator.Generate("excel",
                    template,
                    Path.Combine((applicationEnvironment as MuitineEnvironment).SystemReportsDirectory, "TransitTemplate.xlsx"),
                    Path.Combine(TemporaryFilesOpener.TmpFilesPath, fileName));
            });

            var opener = new TemporaryFilesOpener(Environment, fileName, action);
            opener.Run();
        }

        private void FillGoodsSummary()
        {
            foreach (var transitGood in TransitList)
            {
                // Null here means the item has no good, or has no stored record and no Guid to
                // create one, so the item is skipped.
                var goodSummary = this.GetGoodSummaryRecord(transitGood.Good);
                if (goodSummary != null)
                {
                    // A null CalculatedTaxes falls back to 0m. For example, rows +Muitas 10 and
                    // +PVM 21 give customs 10, excise 0, VAT 21 and all 31. AllDutyValue sums
                    // every row, including codes outside the three named ones.
                    goodSummary.CustomsDutyValue = transitGood.CalculatedTaxes?.Where(it => it.Mokest.Value == "+Muitas").Sum(s => s.Suma) ?? 0m;
                    goodSummary.ExciseDutyValue = transitGood.CalculatedTaxes?.Where(it => it.Mokest.Value == "+Akc").Sum(s => s.Suma) ?? 0m;
                    goodSummary.VatDutyValue = transitGood.CalculatedTaxes?.Where(it => it.Mokest.Value == "+PVM").Sum(s => s.Suma) ?? 0m;
                    goodSummary.AllDutyValue = transitGood.CalculatedTaxes?.Sum(s => s.Suma) ?? 0m;
                    goodSummary.IsChanged = true;
                    goodSummary.Save();
                }
            }

            // After the saves, all goods summaries for the first item's declaration are reloaded
            // into bd.GoodsSummaries, so it reflects the stored rows.
            var bd = TransitList?.FirstOrDefault()?.Bd;
            if (bd != null) bd.GoodsSummaries = new OrmEntityRow().GetList<arch_02summary>(MuitineApplication.Environment,
                new Klevas.Core.Orm.Expression().Eq("d07", bd.Header.D07.D07.Value)).ToList();
        }

        private void FillHeadSummary()
        {
            var d07Id = TransitList?.FirstOrDefault()?.Bd?.Header?.D07?.D07?.Value;
            // An empty list or any missing link in the header chain yields null, and then no head
            // summary is written.
            if (String.IsNullOrEmpty(d07Id)) return;

            var record = this.GetHeadSummaryRecord(d07Id);

            // Each head total is the same per-item expression summed over every item in the list.
            record.CustomsDutyValue = TransitList.Sum(rec => rec.CalculatedTaxes?.Where(it => it.Mokest.Value == "+Muitas").Sum(s => s.Suma) ?? 0m);
            record.ExciseDutyValue = TransitList.Sum(rec => rec.CalculatedTaxes?.Where(it => it.Mokest.Value == "+Akc").Sum(s => s.Suma) ?? 0m);
            record.VatDutyValue = TransitList.Sum(rec => rec.CalculatedTaxes?.Where(it => it.Mokest.Value == "+PVM").Sum(s => s.Suma) ?? 0m);
            record.AllDutyValue = TransitList.Sum(rec => rec.CalculatedTaxes?.Sum(s => s.Suma) ?? 0m);

            record.IsChanged = true;
            record.Save();
        }

        private arch_01summary GetHeadSummaryRecord(string d07Id)
        {
            // An existing row for the declaration is reused, so a rerun overwrites its totals.
            var record = new OrmEntityRow().GetRecord<arch_01summary>(MuitineApplication.Environment,
                                                                      new Klevas.Core.Orm.Expression().Eq("d07", d07Id));

            if (record == null)
            {
                // When none exists, a record is obtained with null identity arguments and tagged
                // with d07 before the caller saves it.
                record = new OrmEntityRow().GetRecordByIdentity<arch_01summary>(MuitineApplication.Environment, null, default(DocumentEngineMode), null, null);
                record.d07 = d07Id;
            }

            return record;
        }

        private arch_02summary GetGoodSummaryRecord(BDGood good)
        {
            if (good == null) return null;

            // A goods summary matches only when guid, d321 and d07 all agree.
            var record = new OrmEntityRow().GetRecord<arch_02summary>(MuitineApplication.Environment,
                                                                      new Klevas.Core.Orm.Expression().Eq("guid", good.Guid)
                                                                                                      .And().Eq("d321", good.D321.Value)
                                                                                                      .And().Eq("d07", good.Bd?.Header?.D07?.D07.Value));

            // A new record is created only for a good with a non-empty Guid; otherwise null is
            // returned. DutyTypes starts as an empty string.
            if (record == null && !String.IsNullOrEmpty(good.Guid))
            {
                record = new OrmEntityRow().GetRecordByIdentity<arch_02summary>(MuitineApplication.Environment, null, default(DocumentEngineMode), null, null);
                record.Guid = good.Guid;
                record.d321 = good.D321.Value;
                record.d07 = good.Bd?.Header?.D07?.D07.Value;
                record.DutyTypes = "";
            }

            return record;
        }
    }
}
