/*
 * Reads the declarations to import with one HTTP GET to the data source address in the application
 * settings and turns the JSON answer into a list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application;
using Newtonsoft.Json;

namespace Fendezo.Muitine.IMdas.Hx.HxImport
{
    /// <summary>
    /// The data source the declarations are read from: GET {IMdasDataSourceAddress}/api/declarations
    /// of the settings, a JSON list of declarations.
    /// </summary>
    public class DRAVARIODataSourceApi : IDataSourceApi
    {
        private readonly HttpClient client;

        public DRAVARIODataSourceApi(HttpClient client)
        {
            this.client = client;
        }

        public async Task<List<HxSourceDeclaration>> GetDeclarations()
        {
            var address = MuitineApplication.Environment.AppSettings?.IMdasDataSourceAddress;
            var response = await client.GetAsync(new Uri(new Uri(address), "api/declarations"));
            // A non-success status throws here, before the body is read.
            response.EnsureSuccessStatusCode();
            // A body of JSON null deserializes to null, so the caller gets an empty list instead.
            return JsonConvert.DeserializeObject<List<HxSourceDeclaration>>(await response.Content.ReadAsStringAsync()) ?? new List<HxSourceDeclaration>();
        }
    }
}
