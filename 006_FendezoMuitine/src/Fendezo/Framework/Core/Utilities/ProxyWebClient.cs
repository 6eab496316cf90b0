/*
 * A WebClient that takes ProxyHttpClient's default proxy when it is made and its default timeout
 * on each request. Where either is null, the WebClient default stays.
 */
using System;
using System.Net;

namespace Fendezo.Framework.Core.Utilities
{
    /// <summary>
    /// A WebClient with the same proxy and timeout as ProxyHttpClient.
    /// </summary>
    public class ProxyWebClient : WebClient
    {
        public ProxyWebClient()
        {
            if (ProxyHttpClient.DefaultProxy != null) Proxy = ProxyHttpClient.DefaultProxy;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request != null && ProxyHttpClient.DefaultTimeout != null)
                request.Timeout = (int)ProxyHttpClient.DefaultTimeout.Value.TotalMilliseconds;
            return request;
        }
    }
}
