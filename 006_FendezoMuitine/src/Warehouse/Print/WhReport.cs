using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// The data a warehouse report template is filled with.
    /// </summary>
    public class WhReport
    {
        public DateTime ReportFrom { get; set; }

        public DateTime ReportTo { get; set; }

        public MsGuaranteeInfo GuaranteeInfo { get; set; }

        public string Department { get; set; }

        public string WarehouseCode { get; set; }

        /// <summary>
        /// The circulation report's goods lines, column name -> value.
        /// </summary>
        public List<Dictionary<string, object>> Lines { get; set; } = new List<Dictionary<string, object>>();
    }
}
