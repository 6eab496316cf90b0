/*
 * Implements IIMDASService as thin calls through a MuitineServerClient, one endpoint per method:
 * posting a user or settings to start background tasks, saving and reading settings, uploading a
 * certificate file and saving certificate text.
 */
using Fendezo.Muitine.Core.Application.Server;
using muitine.server.Shared.Models;
using System;
using System.Threading.Tasks;

namespace muitine.server.Shared.Services
{
    public class IMDASServiceClient : IIMDASService
    {
        private MuitineServerClient client;

        public IMDASServiceClient(MuitineServerClient client)
        {
            this.client = client;
        }

        public async Task<BackgroundTaskInfo> ExecuteMessagesSender(string user)
        {
            var result = await client.ExecutePost<string, BackgroundTaskInfo>("api/muitinelan/imdas/executemessagessender", user);
            return result;
        }

        public async Task<BackgroundTaskInfo> ExecuteHxResaver(IMDASData parameters)
        {
            var result = await client.ExecutePost<IMDASData, BackgroundTaskInfo>("api/muitinelan/imdas/executehxresaver", parameters);
            return result;
        }

        public async Task SaveiMDASData(IMDASData iMDASData)
        {
            // The BackgroundTaskInfo in the reply is ignored.
            await client.ExecutePost<IMDASData, BackgroundTaskInfo>("api/muitinelan/imdas/saveimdasdata", iMDASData);
        }

        public async Task<IMDASData> GetIMDASData()
        {
            return await client.ExecuteGet<IMDASData>("api/muitinelan/imdas/getimdasdata");
        }

        public async Task UploadCertificate(string fileName, byte[] contents)
        {
            // Sends the raw bytes with the given file name to the upload endpoint.
            await client.UploadFile("api/muitinelan/imdas/uploadcertificate", fileName, contents);
        }

        public async Task SaveCertInfo(string certInfo)
        {
            // Sent as a GET query parameter, escaped so any characters survive; null is sent as
            // empty text.
            await client.ExecuteGet<string>("api/muitinelan/imdas/savecertinfo?certinfo="+Uri.EscapeDataString(certInfo ?? string.Empty));
        }
    }
}
