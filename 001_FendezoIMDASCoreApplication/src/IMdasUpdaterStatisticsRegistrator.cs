/*
 * Declares IMdasUpdaterStatisticsRegistrator, which adds no members to IMdasStatisticsRegistrator.
 */
using Fendezo.Muitine.Core.Application.Server;

namespace Fendezo.IMDAS.Core.Application
{
    public class IMdasUpdaterStatisticsRegistrator : IMdasStatisticsRegistrator
    {
    }
}
