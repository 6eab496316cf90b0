using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server.Core.Services
{
    /// <summary>
    /// JSON calls over HTTP. Addresses are relative to the client's BaseAddress, and the client's
    /// default headers (the bearer ticket) go with every call. A failed call throws through
    /// CheckBadResponse.
    /// </summary>
    public abstract class FendezoClientBase
    {
        protected HttpClient client;

        protected FendezoClientBase(HttpClient client)
        {
            this.client = client;
        }

        public async Task<TResult> ExecuteGet<TResult>(string url)
        {
            var response = await client.GetAsync(url);
            var responseString = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
                CheckBadResponse(url, response, responseString);

            return JsonConvert.DeserializeObject<TResult>(responseString);
        }

        /// <summary>
        /// Sends request as a JSON body; an empty reply body gives default(TResult).
        /// </summary>
        public async Task<TResult> ExecutePost<TRequest, TResult>(string url, TRequest request)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(url, content);
            var responseString = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
                CheckBadResponse(url, response, responseString);

            return JsonConvert.DeserializeObject<TResult>(responseString);
        }

        public async Task<byte[]> DownloadFile(string url)
        {
            var response = await client.GetAsync(url);

            if (!response.IsSuccessStatusCode)
                CheckBadResponse(url, response, await response.Content.ReadAsStringAsync());

            return await response.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// Posts the contents as the multipart form field "file" under fileName.
        /// </summary>
        public async Task UploadFile(string url, string fileName, byte[] contents)
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(contents), "file", fileName);
            var response = await client.PostAsync(url, content);

            if (!response.IsSuccessStatusCode)
                CheckBadResponse(url, response, await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Throws for a failed reply. The server answers with a MuitineServerValidationError body: a
        /// connected-user error gives AlreadyConnectedUserException, an ILIC error the ILICException
        /// of its result code; otherwise 401 gives UnauthorizedAccessException and any other status
        /// HttpRequestException, with the server's message or else the status.
        /// </summary>
        protected void CheckBadResponse(string url, HttpResponseMessage response, string responseString)
        {
            MuitineServerValidationError error = null;
            try
            {
                error = JsonConvert.DeserializeObject<MuitineServerValidationError>(responseString);
            }
            catch (JsonException)
            {
            }

            var message = error?.GetMessage();
            if (string.IsNullOrWhiteSpace(message))
                message = $"{url}: {(int)response.StatusCode} {response.ReasonPhrase}";

            if (error?.IsAlreadyConnectedUserError == true)
                throw new AlreadyConnectedUserException(message);
            if (error?.IsILICError == true)
                throw ILICException.FromMuitineServerValidationError(error);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                throw new UnauthorizedAccessException(message);

            throw new HttpRequestException(message);
        }
    }
}
