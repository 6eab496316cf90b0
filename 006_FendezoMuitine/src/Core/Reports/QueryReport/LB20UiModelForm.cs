namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    public class LB20UiModelForm
    {
    }
}
