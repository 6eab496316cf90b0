// Stand-in for the system the IMDAS updater takes its declarations and DTAR shipments from (IMdasDataSourceAddress
// of the settings), listening on 127.0.0.1 only. It holds what it is sent, one JSON list a file in its folder:
//   POST api/declarations   a JSON list of declarations: added to <folder>/declarations.json
//   GET  api/declarations   the declarations it holds (a JSON list)
//   POST api/shipments      a JSON list of DTAR shipments: added to <folder>/shipments.json
//   GET  api/shipments      the shipments it holds
// Anything else is answered 404.
// usage: mono imdasdatasource.exe [port] [folder]   (default 5016 and "imdas-data" in the current folder)
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Muitine.Stubs.ImdasDataSource
{
    public static class Program
    {
        private static string folder;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5016;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "imdas-data");
            Directory.CreateDirectory(folder);
            HttpStandIn.Serve(port, $"IMDAS data source stand-in on http://127.0.0.1:{port}/ holding {folder}", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            Console.WriteLine($"{context.Request.HttpMethod} {path}");
            if (path != "api/declarations" && path != "api/shipments")
            {
                context.Response.StatusCode = 404;
                return;
            }
            string file = Path.Combine(folder, path.Substring("api/".Length) + ".json");
            string held = File.Exists(file) ? File.ReadAllText(file).Trim() : "[]";
            if (context.Request.HttpMethod == "POST")
            {
                string sent = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd().Trim();
                if (!sent.StartsWith("[") || !sent.EndsWith("]"))
                {
                    context.Response.StatusCode = 400;
                    return;
                }
                string items = sent.Substring(1, sent.Length - 2).Trim();
                if (items.Length > 0)
                    held = held == "[]" ? sent : held.Substring(0, held.Length - 1) + "," + items + "]";
                File.WriteAllText(file, held);
            }
            var body = Encoding.UTF8.GetBytes(held);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
