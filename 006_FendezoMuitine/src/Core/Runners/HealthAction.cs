/*
 * Chooses HealthMonitorRunner's final step: send the mail, or only show results.
 */
namespace Fendezo.Muitine.Core.Runners
{
    public enum HealthAction
    {
        SendMail,
        ShowResults
    }
}
