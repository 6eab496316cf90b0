using System;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The guarantee used on one day.
    /// </summary>
    public class MsGuaranteeHistoryRecord
    {
        public DateTime Date { get; set; }

        public decimal Used { get; set; }

        public decimal Balance { get; set; }
    }
}
