namespace Fendezo.Muitine.Core.Archive
{
    public class IMdasMuitineStatisticsRegistrator : IMdasStatisticsRegistrator
    {
    }
}
