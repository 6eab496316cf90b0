/*
 * Fetches the DTAR shipments of the external data source over HTTP with the HttpClient it is
 * given. The base address is read from the application settings on each call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Server;
using Newtonsoft.Json;

namespace Fendezo.Muitine.Dtar.ExternalImport
{
    /// <summary>
    /// The DTAR shipments of the IMDAS data source: GET {IMdasDataSourceAddress}/api/shipments of the
    /// settings, a JSON list.
    /// </summary>
    public class DravarioDtarExternalImportApi : IDtarExternalImportApi
    {
        private readonly HttpClient client;

        public DravarioDtarExternalImportApi(HttpClient client)
        {
            this.client = client;
        }

        public async Task<List<DtarExternalShipment>> GetShipments()
        {
            var address = MuitineApplication.Environment.AppSettings?.IMdasDataSourceAddress;
            // The relative path is joined by Uri rules: when the base address doesn't end with a
            // slash, its last path segment is replaced rather than kept. A null address makes the
            // Uri constructor throw.
            var response = await client.GetAsync(new Uri(new Uri(address), "api/shipments"));
            response.EnsureSuccessStatusCode();
            // A JSON null body deserializes to null, which becomes an empty list, so callers
            // always get a list.
            return JsonConvert.DeserializeObject<List<DtarExternalShipment>>(await response.Content.ReadAsStringAsync()) ?? new List<DtarExternalShipment>();
        }
    }
}
