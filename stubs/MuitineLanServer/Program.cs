// Stand-in for the Muitine LAN server (api/muitinelan/*), listening on 127.0.0.1 only.
// Licence: every check (iliccheck) and every activation (activate) is refused; there is no licence to give.
// Other calls are not served yet (404).
// usage: mono muitinelanserver.exe [port]   (default 5000)
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Muitine.Stubs.LanServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Muitine LAN server stand-in on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            Console.WriteLine($"{context.Request.HttpMethod} {path}");
            switch (path)
            {
                case "api/muitinelan/iliccheck":
                    Write(context, 200, new PingResponse { ResultCode = ServiceResult.LicenseNotFound, Message = ServiceResult.LicenseNotFound.ToTitle() });
                    break;
                case "api/muitinelan/activate":
                    Write(context, 400, new MuitineServerValidationError("ILIC", ServiceResult.PinNotFound.ToTitle()) { ILicResultCode = ServiceResult.PinNotFound });
                    break;
                default:
                    context.Response.StatusCode = 404;
                    break;
            }
        }

        private static void Write(HttpListenerContext context, int status, object body)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
