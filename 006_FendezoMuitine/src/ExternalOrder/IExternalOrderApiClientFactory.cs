/*
 * An interface with no members, so any class may implement it.
 */
namespace Fendezo.Muitine.ExternalOrder
{
    public interface IExternalOrderApiClientFactory
    {
    }
}
