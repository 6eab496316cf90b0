// Stand-in for the customs side's EMV gateway and MDAS web service (the module parameters PAR_EMVADDRESS
// and PAR_WSADDRESS, e.g. http://127.0.0.1:5015/emv and http://127.0.0.1:5015/mdas), listening on
// 127.0.0.1 only. It answers the calls the program makes today:
//   GET <address>/ping   the ping of the service: 200 with the service's path it was asked on
// Anything else is answered 404.
// usage: mono emvgateway.exe [port]   (default 5015)
using System;
using System.Net;
using System.Text;

namespace Muitine.Stubs.EmvGateway
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5015;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"EMV gateway / MDAS stand-in on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                Console.WriteLine($"{context.Request.HttpMethod} {path}");
                if (context.Request.HttpMethod == "GET" && path.EndsWith("/ping", StringComparison.OrdinalIgnoreCase))
                {
                    var body = Encoding.UTF8.GetBytes(path.Substring(0, path.Length - "/ping".Length));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }
    }
}
