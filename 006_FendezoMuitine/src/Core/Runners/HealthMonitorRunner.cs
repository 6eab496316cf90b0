namespace Fendezo.Muitine.Core.Runners
{
    public class HealthMonitorRunner
    {
    }
}
