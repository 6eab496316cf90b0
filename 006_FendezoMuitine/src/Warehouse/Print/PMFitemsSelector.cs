/*
 * Loads the goods lines that PMFconverter exports. These are the details of confirmed storage and
 * release consignments whose storage procedure is one of the circulation details report procedures
 * and whose declaration date lies between the two dates given at construction. The lists are not
 * limited to a warehouse; the caller filters them. Both properties start empty, so reading them
 * before Run yields no lines rather than null.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// Selects the confirmed storage and release goods lines whose declaration date is in the
    /// interval, for the warehouse details report.
    /// </summary>
    public class PMFitemsSelector : SimpleDataTaskRunner
    {
        private readonly DateTime dateFrom;
        private readonly DateTime dateTo;

        public PMFitemsSelector(ApplicationEnvironmentCore environment, DateTime dateFrom, DateTime dateTo)
            : base(environment)
        {
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
        }

        public int LogWidth { get; set; }

        public int LogLevel { get; set; }

        public IEnumerable<MsStorageDetail> InputStorageDetails { get; private set; } = Enumerable.Empty<MsStorageDetail>();

        public IEnumerable<MsReleaseDetail> InputReleaseDetails { get; private set; } = Enumerable.Empty<MsReleaseDetail>();

        protected override void RunAction()
        {
            // The procedure values are cast to int because the filter compares them with the
            // stored procedure code.
            var procedures = WarehouseProcedureExtension.CirculationDetailsReportProcedures.Select(item => (int)item).ToList();
            var rows = new OrmEntityRow();
            InputStorageDetails = rows.GetList<Storage>(Environment,
                    new Expression().Eq(nameof(MsHead.IsConfirmed), true).And().In(nameof(MsHead.StorageProcedureCode), procedures)
                        .And().Between(nameof(MsHead.DeclarationDate), dateFrom, dateTo))
                .SelectMany(item => item.Details).ToList();
            InputReleaseDetails = rows.GetList<Release>(Environment,
                    new Expression().Eq(nameof(MsHead.IsConfirmed), true).And().In(nameof(MsHead.StorageProcedureCode), procedures)
                        .And().Between(nameof(MsHead.DeclarationDate), dateFrom, dateTo))
                .SelectMany(item => item.Details).ToList();
            // Logs the counts of storage lines and release lines, in that order.
            LogMessage($"{InputStorageDetails.Count()} / {InputReleaseDetails.Count()}");
        }
    }
}
