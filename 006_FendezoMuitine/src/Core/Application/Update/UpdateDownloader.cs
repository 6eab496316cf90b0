/*
 * Turns four raw downloads supplied by a subclass into update descriptions and file bytes. Every
 * download passes through Read, which rethrows an HttpRequestException as a WebException wrapping
 * the original, so callers catch one type; other exceptions pass unchanged. The two XML downloads
 * are parsed into UpdateInfo, and the what's-new text is taken from the update description.
 */
using Fendezo.Muitine.Updates;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Reads the update descriptions and files; a subclass says where from. A failed connection
    /// is reported as a WebException.
    /// </summary>
    public abstract class UpdateDownloader : IUpdateDownloader
    {
        private string whatsNew;

        protected abstract Task<byte[]> DownloadUpdateInfoXml();

        protected abstract Task<byte[]> DownloadDataInfoXml();

        protected abstract Task<byte[]> DownloadInstallFile();

        protected abstract Task<byte[]> DownloadClassificationFile();

        public async Task<UpdateInfo> GetUpdateInfo()
        {
            return UpdateInfo.FromXml(await Read(DownloadUpdateInfoXml));
        }

        public async Task<UpdateInfo> GetDataInfo()
        {
            return UpdateInfo.FromXml(await Read(DownloadDataInfoXml));
        }

        public Task<byte[]> DownloadInstall()
        {
            return Read(DownloadInstallFile);
        }

        public Task<byte[]> DownloadClassification()
        {
            return Read(DownloadClassificationFile);
        }

        public async Task<string> GetWhatsNew()
        {
            // The text is cached after the first read, an empty string included, so later calls
            // skip the download until ResetWhatsNew clears it.
            if (whatsNew == null)
                whatsNew = (await GetUpdateInfo())?.WhatsNew ?? "";
            return whatsNew;
        }

        public void ResetWhatsNew()
        {
            whatsNew = null;
        }

        private static async Task<byte[]> Read(System.Func<Task<byte[]>> download)
        {
            try
            {
                return await download();
            }
            catch (HttpRequestException ex)
            {
                throw new WebException(ex.Message, ex);
            }
        }
    }
}
