/*
 * Defines a factory contract that returns a WebClient set up for a given warehouse.
 */
using Fendezo.Muitine.Warehouse;
using System.Net;

namespace Fendezo.Muitine.Core.Archive
{
    public interface ISvsClientFactory
    {
        WebClient CreateClient(MsWarehouses warehouse);
    }
}
