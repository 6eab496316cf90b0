/*
 * Maps IBackupsService onto the server's backups endpoints. Every call goes through the shared
 * MuitineServerClient, so the requests use that client's current HttpClient and Authorization
 * header. Create and Restore return a BackgroundTaskInfo whose Id can be passed to GetTaskInfo to
 * follow progress. Delete and SaveParameters discard their empty OkPostResult reply.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Newtonsoft.Json;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class BackupsServiceClient : IBackupsService
    {
        /// <summary>
        /// Set once by the constructor and read on every call, so a connection replaced by
        /// ClearCurrent is picked up here as well.
        /// </summary>
        private MuitineServerClient client;

        public BackupsServiceClient(MuitineServerClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Starts the backup with a GET and returns the task record rather than waiting for the
        /// backup to finish.
        /// </summary>
        public async Task<BackgroundTaskInfo> Create()
        {
            return await client.ExecuteGet<BackgroundTaskInfo>("api/muitinelan/backups/create");
        }

        public async Task Delete(BackupFileInfo backup)
        {
            // The whole BackupFileInfo is posted as the body, not just its name.
            await client.ExecutePost<BackupFileInfo, OkPostResult>("api/muitinelan/backups/delete", backup);
        }

        /// <summary>
        /// A null Name is sent as an empty file parameter.
        /// </summary>
        public async Task<byte[]> Download(BackupFileInfo backup)
        {
            // The file name is URL-encoded, so names with & or # reach the server whole.
            return await client.DownloadFile("api/muitinelan/backups/download?file=" + Uri.EscapeDataString(backup.Name ?? string.Empty));
        }

        public async Task Upload(string fileName, byte[] contents)
        {
            // Sends the raw bytes under the given file name through the shared upload helper.
            await client.UploadFile("api/muitinelan/backups/upload", fileName, contents);
        }

        public async Task<IEnumerable<BackupFileInfo>> GetList()
        {
            return await client.ExecuteGet<IEnumerable<BackupFileInfo>>("api/muitinelan/backups/list");
        }

        /// <summary>
        /// The restore runs as a server task, and the task record returned here tracks it.
        /// </summary>
        public async Task<BackgroundTaskInfo> Restore(BackupFileInfo backup)
        {
            return await client.ExecutePost<BackupFileInfo, BackgroundTaskInfo>("api/muitinelan/backups/restore", backup);
        }

        public async Task<BackupParameters> GetParameters()
        {
            return await client.ExecuteGet<BackupParameters>("api/muitinelan/backups/getparameters");
        }

        public async Task SaveParameters(BackupParameters model)
        {
            await client.ExecutePost<BackupParameters, OkPostResult>("api/muitinelan/backups/saveparameters", model);
        }
    }
}
