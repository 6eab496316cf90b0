/*
 * Maps IStorageService onto the server's storage endpoints through the shared MuitineServerClient.
 * File names travel URL-encoded in the query string, and a null name is sent as empty. Save goes
 * through the upload helper instead.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Newtonsoft.Json;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class StorageServiceClient : IStorageService
    {
        private MuitineServerClient client;

        public StorageServiceClient(MuitineServerClient client)
        {
            this.client = client;
        }

        public async Task Delete(string fileName)
        {
            // Delete goes over GET with the file name URL-encoded in the query string.
            await client.ExecuteGet<OkPostResult>("api/muitinelan/storage/delete?file=" + Uri.EscapeDataString(fileName ?? string.Empty));
        }

        public async Task<byte[]> Download(string fileName)
        {
            // Returns the raw bytes of the named stored file.
            return await client.DownloadFile("api/muitinelan/storage/download?file=" + Uri.EscapeDataString(fileName ?? string.Empty));
        }

        public async Task Save(string fileName, byte[] contents)
        {
            await client.UploadFile("api/muitinelan/storage/upload", fileName, contents);
        }

        /// <summary>
        /// Blocks the caller until the request completes.
        /// </summary>
        public bool Exists(string fileName)
        {
            var response = client.Client.GetAsync("api/muitinelan/storage/exists?file=" + Uri.EscapeDataString(fileName ?? string.Empty)).Result;
            // Any non-success status gives false, so a server error reads the same as a missing
            // file.
            if (!response.IsSuccessStatusCode)
                return false;

            return true;
        }
    }
}
