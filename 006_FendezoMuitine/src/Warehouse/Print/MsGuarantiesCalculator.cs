/*
 * Works out how much of a warehouse's guarantee sum is taken up on a day, and optionally on each
 * day of a range. RunAction first loads every confirmed storage line of the warehouse dated from
 * the guarantee use start date, with its amount, taxes and confirmed releases. usedAt then prices
 * the still-stored share of each line's taxes for a given day. Result holds the total, the use and
 * balance on Date, the daily history and the largest use seen.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// Calculates how much of a warehouse's guarantee the goods in storage use: the taxes of the
    /// goods not yet released, on top of the sum used when the count started.
    /// </summary>
    public class MsGuarantiesCalculator : SimpleDataTaskRunner
    {
        public MsGuarantiesCalculator(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public MsWarehouses Warehouse { get; set; }

        public MsGuarantiesCalculatorMode Mode { get; set; }

        /// <summary>
        /// The day the use is calculated for (the last day of a history).
        /// </summary>
        public DateTime Date { get; set; }

        public DateTime HistoryFromDate { get; set; }

        public MsGuaranteeInfo Result { get; private set; }

        protected override void RunAction()
        {
            // Result is cleared first, so a run without a warehouse leaves it null.
            Result = null;
            if (Warehouse == null)
                return;
            var rows = new OrmEntityRow();
            // Each tuple holds the storage date, the stored amount, the tax total and that line's
            // confirmed releases as date and amount pairs.
            var lines = new List<Tuple<DateTime, decimal, decimal, List<Tuple<DateTime, decimal>>>>();
            var startDate = Warehouse.GuaranteeUseStartDate.Value;
            foreach (var head in rows.GetList<MsStorageHead>(Environment, new Expression().Eq(nameof(MsHead.WarehouseId), Warehouse.Id)))
            {
                if (!head.IsConfirmed.Value || head.ConsignmentDate.Value.Date < startDate.Date)
                    continue;
                foreach (var detail in rows.GetList<MsStorageDetail>(Environment, new Expression().Eq(nameof(MsDetail.HeadId), head.Id)))
                {
                    var releases = new List<Tuple<DateTime, decimal>>();
                    foreach (var release in rows.GetList<MsReleaseDetail>(Environment, new Expression().Eq(nameof(MsReleaseDetail.StorageId), detail.Id)))
                    {
                        var releaseHead = rows.GetRecordByIdentity<MsReleaseHead>(Environment, release.HeadId);
                        // Releases whose head is missing or unconfirmed are ignored.
                        if (releaseHead != null && releaseHead.IsConfirmed.Value)
                            releases.Add(Tuple.Create(releaseHead.ConsignmentDate.Value.Date, release.Total.Amount.Value));
                    }
                    lines.Add(Tuple.Create(head.ConsignmentDate.Value.Date, detail.Total.Amount.Value, detail.Total.TotalOfTaxes.Value, releases));
                }
            }

            // Use on a day is the start sum plus, for each line stored by then, its taxes in
            // proportion to what is still unreleased. Example: 10 stored with 50 in taxes and 4
            // released by the day leaves 6, adding 50 × 6 / 10 = 30.
            Func<DateTime, decimal> usedAt = date =>
            {
                decimal used = Warehouse.GuaranteeUseStartSum.Value;
                foreach (var line in lines.Where(item => item.Item1 <= date.Date))
                {
                    // Lines with a zero amount are skipped, which also keeps the division below
                    // from dividing by zero.
                    if (line.Item2 == 0)
                        continue;
                    var left = line.Item2 - line.Item4.Where(item => item.Item1 <= date.Date).Sum(item => item.Item2);
                    // Lines released in full or beyond add nothing.
                    if (left > 0)
                        used += line.Item3 * left / line.Item2;
                }
                return used;
            };

            var result = new MsGuaranteeInfo { Total = Warehouse.GuaranteeSum.Value };
            if (Mode == MsGuarantiesCalculatorMode.HistoryOnly)
            {
                // One record is made per day from HistoryFromDate to Date inclusive. When
                // HistoryFromDate is later than Date, the history stays empty.
                for (var day = HistoryFromDate.Date; day <= Date.Date; day = day.AddDays(1))
                {
                    var used = usedAt(day);
                    result.History.Add(new MsGuaranteeHistoryRecord { Date = day, Used = used, Balance = result.Total - used });
                }
            }
            result.Used = usedAt(Date);
            result.Balance = result.Total - result.Used;
            // MaxUsed is the highest daily use, counting the use on Date; without a history it is
            // just the use on Date.
            result.MaxUsed = result.History.Count > 0 ? Math.Max(result.History.Max(item => item.Used), result.Used) : result.Used;
            Result = result;
        }
    }
}
