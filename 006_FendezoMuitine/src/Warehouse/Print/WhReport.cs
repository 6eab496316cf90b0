using System;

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
    }
}
