// Shared by the HTTP stand-ins of stubs/ (each project links this file): the listening loop.
using System;
using System.Net;

namespace Muitine.Stubs
{
    public static class HttpStandIn
    {
        /// <summary>
        /// Listens on http://host:port/ (127.0.0.1 unless given) and hands each request to answer, one
        /// at a time; an exception is written out and answered with status 500.
        /// </summary>
        public static void Serve(int port, string title, Action<HttpListenerContext> answer, string host = "127.0.0.1")
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://{host}:{port}/");
            listener.Start();
            Console.WriteLine(title);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    answer(context);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }
    }
}
