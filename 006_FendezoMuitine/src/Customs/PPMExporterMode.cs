/*
 * Seven exporter modes numbered from zero in declared order, Check being 0.
 */
namespace Fendezo.Muitine.Customs
{
    public enum PPMExporterMode
    {
        Check,
        DeleteFromPpm,
        ExportProject,
        ExportToPpm,
        Head,
        ImportFromPpm,
        PPMSend
    }
}
