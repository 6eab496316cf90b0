// Stand-in for the external order service of the ExternalOrder module (Programos > CCCloud; its address is the
// core module's parameter PAR_CCLOUDAPIURL, e.g. http://127.0.0.1:5026/), an HTTP server listening on 127.0.0.1 only.
// An order is a folder <folder>/<PIN> and its documents are the declarations it holds, each a file in the BD's PPM
// form (a JSON object with Reference, Header and Goods). It answers:
//   GET  orders?pin=P (or lrn=L, mrn=M)   the order, as JSON: Pin, Url and Documents (FileName, Lrn = the
//                                         declaration's Reference, Mrn = its D07_RegistrationNumber); 404 when none
//   GET  orders/P/<file>                   the document as it was kept
//   POST orders/P/declarations             keeps the declaration sent as the order's next document <n>.pmf
// Anything else is answered 404.
// usage: mono externalorderserver.exe [port] [folder]   (default 5026, the folder "orders" in the current one)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Muitine.Stubs.ExternalOrderServer
{
    public static class Program
    {
        private static string folder;

        private static int port;

        public static void Main(string[] args)
        {
            port = args.Length > 0 ? int.Parse(args[0]) : 5026;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "orders");
            Directory.CreateDirectory(folder);
            HttpStandIn.Serve(port, $"External order service stand-in on 127.0.0.1:{port} keeping orders in {folder}", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var parts = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string answer = null;
            if (request.HttpMethod == "GET" && parts.Length == 1 && parts[0] == "orders")
                answer = Find(folder, request.QueryString["pin"], request.QueryString["lrn"], request.QueryString["mrn"], $"http://127.0.0.1:{port}/orders/");
            else if (request.HttpMethod == "GET" && parts.Length == 3 && parts[0] == "orders" && File.Exists(Path.Combine(folder, Path.GetFileName(parts[1]), Path.GetFileName(parts[2]))))
                answer = File.ReadAllText(Path.Combine(folder, Path.GetFileName(parts[1]), Path.GetFileName(parts[2])));
            else if (request.HttpMethod == "POST" && parts.Length == 3 && parts[0] == "orders" && parts[2] == "declarations" && parts[1].Trim() != "")
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var order = Directory.CreateDirectory(Path.Combine(folder, Path.GetFileName(parts[1]))).FullName;
                var file = (Directory.GetFiles(order).Length + 1) + ".pmf";
                File.WriteAllText(Path.Combine(order, file), body);
                answer = $"Order {parts[1]}: declaration {Value(body, "Reference")} kept as {file}";
            }
            if (answer == null)
            {
                response.StatusCode = 404;
                answer = "Not found";
            }
            Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}: {response.StatusCode}");
            var bytes = Encoding.UTF8.GetBytes(answer);
            response.ContentType = answer.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The order of the PIN, or the first one holding a declaration with the LRN or MRN; null when none.
        /// </summary>
        private static string Find(string folder, string pin, string lrn, string mrn, string url)
        {
            foreach (var order in Directory.GetDirectories(folder).OrderBy(item => item))
            {
                var files = Directory.GetFiles(order).OrderBy(item => item.Length).ThenBy(item => item).ToList();
                var documents = files.Select(file => File.ReadAllText(file)).ToList();
                var name = Path.GetFileName(order);
                if (!string.IsNullOrEmpty(pin) ? pin != name
                    : !documents.Any(text => (!string.IsNullOrEmpty(lrn) && Value(text, "Reference") == lrn) || (!string.IsNullOrEmpty(mrn) && Value(text, "D07_RegistrationNumber") == mrn)))
                    continue;
                var list = files.Select((file, i) => $"{{\"FileName\":{Quote(Path.GetFileName(file))},\"Lrn\":{Quote(Value(documents[i], "Reference"))},\"Mrn\":{Quote(Value(documents[i], "D07_RegistrationNumber"))}}}");
                return $"{{\"Pin\":{Quote(name)},\"Url\":{Quote(url + Uri.EscapeDataString(name))},\"Documents\":[{string.Join(",", list)}]}}";
            }
            return null;
        }

        /// <summary>
        /// The first text value of the name in the JSON, or null.
        /// </summary>
        private static string Value(string json, string name)
        {
            var match = Regex.Match(json, "\"" + name + "\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
            return match.Success ? Regex.Unescape(match.Groups[1].Value) : null;
        }

        private static string Quote(string text) =>
            text == null ? "null" : "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
