using Fendezo.Muitine.Updates;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Reads updates from their source (the update site or the Muitine server).
    /// </summary>
    public interface IUpdateDownloader
    {
        Task<UpdateInfo> GetUpdateInfo();

        Task<UpdateInfo> GetDataInfo();

        Task<byte[]> DownloadInstall();

        Task<byte[]> DownloadClassification();

        /// <summary>
        /// The "what's new" text of the newest version; read once and kept until ResetWhatsNew.
        /// </summary>
        Task<string> GetWhatsNew();

        void ResetWhatsNew();
    }
}
