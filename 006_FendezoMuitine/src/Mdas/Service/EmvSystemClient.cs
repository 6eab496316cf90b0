using System;
using Fendezo.Framework.Core.Utilities;

namespace Fendezo.Muitine.Mdas.Service
{
    /// <summary>
    /// The client of the EMV gateway.
    /// </summary>
    public class EmvSystemClient
    {
        private EmvRequest request;

        public void InitEnviroment(EmvRequest request)
        {
            this.request = request;
        }

        /// <summary>
        /// Asks the gateway's ping ({address}/ping); false when it does not answer with success.
        /// </summary>
        public bool Ping()
        {
            try
            {
                using (var client = new ProxyHttpClient())
                    return client.GetAsync(request.Connection.Url.TrimEnd('/') + "/ping").GetAwaiter().GetResult().IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
