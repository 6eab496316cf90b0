// Stand-in for the program's update site (the UpdatesAddress of the settings). It serves what its folder holds, as
// the program's WebUpdateDownloader asks for it:
//   updates/clientupdateinfo        <folder>/clientupdateinfo.xml, the program version's description
//   updates/clientdatainfo          <folder>/clientdatainfo.xml, the classification version's description
//   updates/downloadinstall         the file that clientupdateinfo.xml names in FileName (in the folder)
//   updates/downloadclassification  the file that clientdatainfo.xml names in FileName (in the folder)
//   net/data/<file>                 <folder>/<file>, asked through it as the program's proxy (internet parameters) for
//                                   http://downloads.example/net/data/<file>, the support tools' downloads
// Mono's listener answers a proxied request only under a prefix of its host or the wildcard, which listens on every
// address: so this stand-in alone takes http://*:port/.
// A description is <UpdateInfo><Version>..</Version><FileName>..</FileName><Date>..</Date><WhatsNew>..</WhatsNew></UpdateInfo>.
// Anything the folder doesn't hold is answered 404.
// usage: mono updatesite.exe [port] [folder]   (default 5001, the folder "updates" in the current one)
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

namespace Muitine.Stubs.UpdateSite
{
    public static class Program
    {
        private static string folder;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5001;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "updates");
            HttpStandIn.Serve(port, $"Update site stand-in on http://127.0.0.1:{port}/ serving {folder}", Answer, "*");
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            string fileName = null;
            switch (path)
            {
                case "updates/clientupdateinfo":
                    fileName = "clientupdateinfo.xml";
                    break;
                case "updates/clientdatainfo":
                    fileName = "clientdatainfo.xml";
                    break;
                case "updates/downloadinstall":
                    fileName = NamedFile("clientupdateinfo.xml");
                    break;
                case "updates/downloadclassification":
                    fileName = NamedFile("clientdatainfo.xml");
                    break;
                default:
                    if (path.StartsWith("net/data/")) fileName = Path.GetFileName(context.Request.Url.AbsolutePath);
                    break;
            }
            var file = fileName == null ? null : Path.Combine(folder, fileName);
            Console.WriteLine($"{context.Request.HttpMethod} {path} {file}");
            if (file == null || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            var bytes = File.ReadAllBytes(file);
            context.Response.StatusCode = 200;
            context.Response.ContentType = fileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "application/xml" : "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The file a description names (FileName, within the folder); null without one.
        /// </summary>
        private static string NamedFile(string description)
        {
            var path = Path.Combine(folder, description);
            if (!File.Exists(path)) return null;
            var name = XDocument.Load(path).Root?.Element("FileName")?.Value;
            return string.IsNullOrWhiteSpace(name) ? null : Path.GetFileName(name.Trim());
        }
    }
}
