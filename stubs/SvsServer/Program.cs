// Stand-in for the service of the SVS warehouse system (a warehouse's SVS connection: Serveris, Portas, Servisas,
// Vartotojas and Slaptazodis of the warehouse, e.g. 127.0.0.1, 5027, svs), listening on 127.0.0.1 only. It asks
// for a user (HTTP Basic, any user) and keeps what it is sent:
//   POST <service>/documents   an SVS document as JSON ({"Head": {...}, "Details": [...]}, the SVS data of a
//                              declaration): kept as <folder>/<service>/<n>.json under the next number n, answered
//                              with {"SvsDocumentId": n, "Lines": the count of its lines}
//   GET <service>/documents?kind=<kind>   the heads of the documents it keeps (of that DeclarationKind when given),
//                              which the program's SVS pickers list
//   GET <service>/documents/<n>/lines     the lines (Details) of document n
// Anything else is answered 404.
// usage: mono svsserver.exe [port] [folder]   (default 5027 and "svs" in the current folder)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace Muitine.Stubs.SvsServer
{
    public static class Program
    {
        private static string folder;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5027;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "svs");
            Directory.CreateDirectory(folder);
            HttpStandIn.Serve(port, $"SVS service stand-in on http://127.0.0.1:{port}/ keeping documents in {folder}", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var parts = request.Url.AbsolutePath.Trim('/').Split('/');
            Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath}");
            bool list = request.HttpMethod == "GET" && (parts.Length == 2 || parts.Length == 4 && parts[3] == "lines");
            if (!(list || request.HttpMethod == "POST" && parts.Length == 2) || parts[0] == "" || parts[1] != "documents")
            {
                context.Response.StatusCode = 404;
                return;
            }
            if (!(request.Headers["Authorization"] ?? "").StartsWith("Basic "))
            {
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SVS\"");
                return;
            }
            if (list)
            {
                Send(context, List(Path.Combine(folder, Path.GetFileName(parts[0])), parts.Length == 4 ? parts[2] : null, request.QueryString["kind"]));
                return;
            }
            string sent = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var serializer = new JavaScriptSerializer();
            var document = serializer.DeserializeObject(sent) as Dictionary<string, object>;
            if (document == null || !(document.TryGetValue("Head", out var head) && head is Dictionary<string, object>)
                || !(document.TryGetValue("Details", out var details) && details is ICollection lines))
            {
                context.Response.StatusCode = 400;
                return;
            }
            var service = Directory.CreateDirectory(Path.Combine(folder, Path.GetFileName(parts[0]))).FullName;
            int id = Directory.GetFiles(service, "*.json").Length + 1;
            ((Dictionary<string, object>)head)["SvsDocumentId"] = id;
            File.WriteAllText(Path.Combine(service, id + ".json"), serializer.Serialize(document));
            Send(context, new Dictionary<string, object> { { "SvsDocumentId", id }, { "Lines", lines.Count } });
        }

        /// <summary>
        /// The heads of the service's documents (of the kind, when given), or the lines of document id (null when it
        /// holds none of that number).
        /// </summary>
        private static object List(string service, string id, string kind)
        {
            var serializer = new JavaScriptSerializer();
            var documents = (Directory.Exists(service) ? Directory.GetFiles(service, "*.json") : new string[0])
                .Where(file => id == null || Path.GetFileNameWithoutExtension(file) == id)
                .Select(file => (Dictionary<string, object>)serializer.DeserializeObject(File.ReadAllText(file))).ToList();
            if (id != null)
                return documents.Select(document => document["Details"]).FirstOrDefault();
            return documents.Select(document => (Dictionary<string, object>)document["Head"])
                .Where(head => string.IsNullOrEmpty(kind) || head.TryGetValue("DeclarationKind", out var value) && kind.Equals(value)).ToList();
        }

        private static void Send(HttpListenerContext context, object answer)
        {
            if (answer == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            var body = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(answer));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
