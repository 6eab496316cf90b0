namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    public class QueryReportRunUiModelForm
    {
    }
}
