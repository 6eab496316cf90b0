/*
 * Chooses the update source for an environment: the server client when it has an address and the
 * licence engine holds a LAN ticket, otherwise the web site from the settings.
 */
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Server;
using System.Net.Http;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Programs licensed through a Muitine server take their updates from that server, the others
    /// from the update site.
    /// </summary>
    public class UpdateDownloaderFactory : IUpdateDownloaderFactory
    {
        private readonly HttpClient client;
        private readonly IAuthenticationService server;

        public UpdateDownloaderFactory(HttpClient client, IAuthenticationService server)
        {
            this.client = client;
            this.server = server;
        }

        public IUpdateDownloader Create(MuitineEnvironment environment)
        {
            var serverClient = server as MuitineServerClient;
            // All three conditions must hold. For example, a server client without BaseAddress
            // falls back to the web source, whose constructor throws when no update address is
            // set.
            if (serverClient != null && serverClient.BaseAddress != null && environment.LicenceManager.LicenceEngine is ILanLicenceTicketHolder)
                return new ServerUpdateDownloader(serverClient);

            return new WebUpdateDownloader(client, environment.AppSettings?.UpdatesAddress);
        }
    }
}
