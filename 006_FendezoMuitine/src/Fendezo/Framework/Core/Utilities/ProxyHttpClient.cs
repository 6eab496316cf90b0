using System;
using System.Net;
using System.Net.Http;

namespace Fendezo.Framework.Core.Utilities
{
    /// <summary>
    /// An HttpClient that goes through the program's proxy with its timeout, as the environment set
    /// them (DefaultProxy, DefaultTimeout).
    /// </summary>
    public class ProxyHttpClient : HttpClient
    {
        public ProxyHttpClient() : base(CreateHandler(), true)
        {
            if (DefaultTimeout != null) Timeout = DefaultTimeout.Value;
        }

        /// <summary>
        /// The proxy of every client made after it is set; null for a direct connection.
        /// </summary>
        public static IWebProxy DefaultProxy { get; set; }

        /// <summary>
        /// The timeout of every client made after it is set; null keeps HttpClient's own.
        /// </summary>
        public static TimeSpan? DefaultTimeout { get; set; }

        private static HttpClientHandler CreateHandler()
        {
            var handler = new HttpClientHandler();
            if (DefaultProxy != null)
            {
                handler.Proxy = DefaultProxy;
                handler.UseProxy = true;
            }
            return handler;
        }
    }
}
