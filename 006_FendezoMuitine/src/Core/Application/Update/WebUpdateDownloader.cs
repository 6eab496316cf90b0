/*
 * Fetches the four update resources with HTTP GET under a base address given at construction. A
 * non-success status throws, and the base class turns it into a WebException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Reads updates from the update site given in the settings (AppSettings.UpdatesAddress).
    /// </summary>
    public class WebUpdateDownloader : UpdateDownloader
    {
        private readonly HttpClient client;
        private readonly Uri address;

        public WebUpdateDownloader(HttpClient client, string address)
        {
            this.client = client;
            // A blank or non-absolute address throws. Exactly one trailing slash is enforced,
            // because without it a base ending in /app would lose that segment when a relative
            // path is resolved against it.
            if (string.IsNullOrWhiteSpace(address) || !Uri.TryCreate(address.TrimEnd('/') + "/", UriKind.Absolute, out this.address))
                throw new InvalidOperationException("NenurodytasAtnaujinimuAdresas " + address);
        }

        protected override Task<byte[]> DownloadUpdateInfoXml() => Get("updates/clientupdateinfo");

        protected override Task<byte[]> DownloadDataInfoXml() => Get("updates/clientdatainfo");

        protected override Task<byte[]> DownloadInstallFile() => Get("updates/downloadinstall");

        protected override Task<byte[]> DownloadClassificationFile() => Get("updates/downloadclassification");

        private async Task<byte[]> Get(string path)
        {
            using (var response = await client.GetAsync(new Uri(address, path)))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }
    }
}
