/*
 * Contract for backup handling. Create and Restore return a BackgroundTaskInfo, and the other
 * members list, delete, download and upload backup files, and read or save the BackupParameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server
{
    public interface IBackupsService
    {
        Task<BackgroundTaskInfo> Create();
        Task Delete(BackupFileInfo backup);
        Task<byte[]> Download(BackupFileInfo backup);
        Task Upload(string fileName, byte[] contents);
        Task<IEnumerable<BackupFileInfo>> GetList();
        Task<BackgroundTaskInfo> Restore(BackupFileInfo backup);
        Task<BackupParameters> GetParameters();
        Task SaveParameters(BackupParameters model);
    }
}
