/*
 * Runs an HTTP listener on a free loopback port for tests. Each request body is read as UTF-8, and
 * the reply carries the status and text returned by the answer function, sent as JSON. The
 * constructor picks the port, starts listening and starts the serve loop on the thread pool.
 * Dispose closes the listener, which makes the pending wait fail and ends that loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Muitine.Tests.Fendezo
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers each request with what answer gives for it
    /// and its body.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, (int Status, string Body)> answer;

        public LocalHttpServer(Func<HttpListenerRequest, string, (int Status, string Body)> answer)
        {
            this.answer = answer;
            // A TcpListener on port 0 gets a free port from the system; the port is read,
            // released, and then taken by the HttpListener prefix.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Address = new Uri($"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/");
            port.Stop();
            listener.Prefixes.Add(Address.ToString());
            listener.Start();
            // The serve loop is started without being awaited; it handles one request at a time
            // until the listener closes.
            Task.Run(Serve);
        }

        public Uri Address { get; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener makes GetContextAsync fail; the filter turns only that case
                // into a normal end of the loop, and any other failure while still listening ends
                // the task with that exception.
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                // The answer sees both the request, for its path, headers and query, and the body
                // already read as text.
                var (status, text) = answer(context.Request, body);
                var bytes = Encoding.UTF8.GetBytes(text);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends the response; an empty text gives a body of zero length.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
