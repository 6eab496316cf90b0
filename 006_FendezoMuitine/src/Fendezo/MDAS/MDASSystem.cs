using System;
using Fendezo.Framework.Core.Utilities;

namespace Fendezo.MDAS
{
    /// <summary>
    /// The client of the MDAS web service.
    /// </summary>
    public class MDASSystem
    {
        private MDASRequest request;

        public void InitEnviroment(MDASRequest request)
        {
            this.request = request;
        }

        /// <summary>
        /// Asks the service's ping ({address}/ping); false when it does not answer with success.
        /// </summary>
        public bool Ping()
        {
            try
            {
                using (var client = new ProxyHttpClient())
                    return client.GetAsync(request.WSSystemAddr.TrimEnd('/') + "/ping").GetAwaiter().GetResult().IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
