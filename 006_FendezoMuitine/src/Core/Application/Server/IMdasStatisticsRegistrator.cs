/*
 * An empty interface; implementers have nothing to provide.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public interface IMdasStatisticsRegistrator
    {
    }
}
