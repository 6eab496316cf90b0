using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    public class CirculationReportProperties : OrmEntityRow
    {
        public string ExcelOutputFileName { get; set; }

        public bool ZipOutputFileName { get; set; }
    }
}
