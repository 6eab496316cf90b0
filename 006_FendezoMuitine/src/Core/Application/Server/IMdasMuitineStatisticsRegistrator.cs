/*
 * An empty class implementing the empty registrator interface.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class IMdasMuitineStatisticsRegistrator : IMdasStatisticsRegistrator
    {
    }
}
