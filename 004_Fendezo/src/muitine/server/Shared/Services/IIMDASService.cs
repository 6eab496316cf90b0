/*
 * Contract for the iMDAS side. It reads and saves IMDASData, uploads a certificate file and saves
 * certificate info. The message sender and the Hx resaver return a BackgroundTaskInfo.
 */
using Fendezo.Muitine.Core.Application.Server;
using muitine.server.Shared.Models;
using System.Threading.Tasks;

namespace muitine.server.Shared.Services
{
    public interface IIMDASService
    {
        Task<BackgroundTaskInfo> ExecuteMessagesSender(string user);
        Task<BackgroundTaskInfo> ExecuteHxResaver(IMDASData parameters);
        Task SaveiMDASData(IMDASData iMDASData);
        Task<IMDASData> GetIMDASData();
        Task UploadCertificate(string fileName, byte[] contents);
        Task SaveCertInfo(string certInfo);
    }
}
