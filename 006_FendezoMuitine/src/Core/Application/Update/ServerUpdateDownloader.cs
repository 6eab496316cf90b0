/*
 * Points each of the four base-class downloads at the matching call of the server client, and the
 * base class adds parsing, caching and error mapping on top. The client is used as given, with
 * whatever address and ticket it already holds.
 */
using Fendezo.Muitine.Core.Application.Server;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Reads updates from the Muitine server the licence names.
    /// </summary>
    public class ServerUpdateDownloader : UpdateDownloader
    {
        private readonly MuitineServerClient server;

        public ServerUpdateDownloader(MuitineServerClient server)
        {
            this.server = server;
        }

        protected override Task<byte[]> DownloadUpdateInfoXml() => server.DownloadUpdateInfoXml();

        protected override Task<byte[]> DownloadDataInfoXml() => server.DownloadDataInfoXml();

        protected override Task<byte[]> DownloadInstallFile() => server.DownloadInstall();

        protected override Task<byte[]> DownloadClassificationFile() => server.DownloadClassification();
    }
}
