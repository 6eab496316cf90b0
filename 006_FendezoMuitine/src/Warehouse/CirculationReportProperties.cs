using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Parameters of a warehouse circulation report: the warehouse, the interval, the template
    /// and the files the report is written to.
    /// </summary>
    public class CirculationReportProperties : OrmEntityRow
    {
        public CirculationReportProperties()
            : this(MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse)
        {
        }

        public CirculationReportProperties(MsWarehouses warehouse)
        {
            EnvironmentCore = MuitineApplication.Environment;
            Warehouse = warehouse;
        }

        [NotMapped]
        public MsWarehouses Warehouse { get; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        /// <summary>
        /// The template (file name) the report is made by.
        /// </summary>
        public string CirculationReportName { get; set; }

        public string ExcelOutputFileName { get; set; }

        public string ZipOutputFileName { get; set; }

        public string OutputFileNameOnly => Path.GetFileName(ZipOutputFileName ?? "");

        public bool OpenCreatedFile { get; set; }

        public string Title => GetReportTitle(Warehouse);

        public static string GetReportTitle(MsWarehouses warehouse)
        {
            return $"{Lang.GetString("ApyvartAtask")} ({warehouse?.Code} {warehouse?.Name})";
        }

        /// <summary>
        /// Names the report's files after the warehouse and the interval, in the warehouse
        /// module's export folder.
        /// </summary>
        public void SetOutputFileName()
        {
            var folder = MuitineApplication.Environment?.WarehouseModule?.ExportReportsFolder?.Value ?? "";
            var name = $"{Warehouse?.WarehouseCode.Value}_{DateFrom:yyyyMMdd}_{DateTo:yyyyMMdd}".Trim('_');
            ExcelOutputFileName = Path.Combine(folder, name + ".xlsx");
            ZipOutputFileName = Path.Combine(folder, name + ".zip");
        }

        protected override void SetNewDocumentValues()
        {
            base.SetNewDocumentValues();
            DateTo = DateTime.Now.Date;
            DateFrom = DateTo.AddMonths(-1);
            SetOutputFileName();
        }
    }
}
