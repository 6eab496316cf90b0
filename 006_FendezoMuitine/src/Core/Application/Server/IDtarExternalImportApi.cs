/*
 * Declares one asynchronous call that returns the list of external shipments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fendezo.Muitine.Dtar.ExternalImport;

namespace Fendezo.Muitine.Core.Application.Server
{
    public interface IDtarExternalImportApi
    {
        Task<List<DtarExternalShipment>> GetShipments();
    }
}
