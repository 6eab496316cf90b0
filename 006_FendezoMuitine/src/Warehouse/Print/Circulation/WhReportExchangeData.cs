/*
 * Connects the report list to the warehouse module's ExportReportsFolder setting: Folder reads and
 * writes that setting's Value, shared statically by every instance, and GetFullFileName joins it
 * with a report's bare file name. WhReportInfo carries the header values read from each archive
 * plus that file name.
 */
using System;
using Fendezo.Muitine.Core.Orm;
using System.IO;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    public class WhReportExchangeData
    {
        public OrmEntity<WhReportInfo> Documents { get; } = new OrmEntity<WhReportInfo>();

        public static string Folder
        {
            get => MuitineApplication.Environment.WarehouseModule.ExportReportsFolder.Value;
            set => MuitineApplication.Environment.WarehouseModule.ExportReportsFolder.Value = value;
        }

        public static string GetFullFileName(WhReportInfo info)
        {
            return Path.Combine(Folder, info.FileName);
        }
    }
    
    public class WhReportInfo: OrmEntityRow
    {
        public DateTime ReportDateFrom { get; set; }
        public DateTime ReportDateTo { get; set; }
        public string Department { get; set; }
        public string WarehouseCode { get; set; }
        public string FileName { get; set; }
    }
}
