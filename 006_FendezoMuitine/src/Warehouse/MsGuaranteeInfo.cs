using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// How much of a warehouse's guarantee is used, with the day-by-day history of a report.
    /// </summary>
    public class MsGuaranteeInfo
    {
        public decimal Total { get; set; }

        public decimal Used { get; set; }

        public decimal Balance { get; set; }

        /// <summary>
        /// The largest use within the history.
        /// </summary>
        public decimal MaxUsed { get; set; }

        /// <summary>
        /// Empty, or the text that warns that the balance is below the alert sum.
        /// </summary>
        public string Warning { get; set; }

        public List<MsGuaranteeHistoryRecord> History { get; } = new List<MsGuaranteeHistoryRecord>();
    }
}
