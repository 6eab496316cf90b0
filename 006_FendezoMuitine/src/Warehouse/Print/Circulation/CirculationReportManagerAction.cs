/*
 * The four jobs that CirculationReportManager's RunAction picks from, one branch each.
 */
namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    public enum CirculationReportManagerAction
    {
        GenerateLeftoverExcelReport,
        GenrateFullReport,
        JoinMultipleTemplates,
        OpenExcelFromReportArchive
    }
}
