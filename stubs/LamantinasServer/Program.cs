// Stand-in for the Lamantinas server (the customs module's LamantinasAddress parameter, e.g. http://127.0.0.1:5024/),
// an HTTP receiver listening on 127.0.0.1 only. It takes the declarations the program posts to <address>/declarations
// (the BD in its PPM form: a JSON object with Kind, Reference, Header and Goods), keeps each as it came, one file
// <n>.pmf in its folder, and answers with what it got: the number it keeps it under, the declaration's number,
// its type (Header D001) and how many goods it holds. Anything else is answered 404.
// usage: mono lamantinasserver.exe [port] [folder]   (default 5024, the folder "lamantinas" in the current one)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Muitine.Stubs.LamantinasServer
{
    public static class Program
    {
        private static string folder;
        private static int count;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5024;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "lamantinas");
            Directory.CreateDirectory(folder);
            count = Directory.GetFiles(folder, "*.pmf").Length;
            HttpStandIn.Serve(port, $"Lamantinas server stand-in on 127.0.0.1:{port} keeping declarations in {folder}", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            string answer;
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/declarations"))
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                count++;
                File.WriteAllText(Path.Combine(folder, count + ".pmf"), body);
                answer = $"Received {count}: declaration {Value(body, "Reference")}, type {Value(body, "D001")}, goods {Regex.Matches(Goods(body), "\\{").Count}";
            }
            else
            {
                response.StatusCode = 404;
                answer = "Not found";
            }
            Console.WriteLine(answer);
            var bytes = Encoding.UTF8.GetBytes(answer);
            response.ContentType = "text/plain; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The first text value of the name in the JSON, or "-".
        /// </summary>
        private static string Value(string json, string name)
        {
            var match = Regex.Match(json, "\"" + name + "\"\\s*:\\s*\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : "-";
        }

        /// <summary>
        /// The top-level objects of the Goods array (each good's own lists are nested deeper).
        /// </summary>
        private static string Goods(string json)
        {
            int start = json.IndexOf("\"Goods\"", StringComparison.Ordinal);
            if (start < 0)
                return "";
            var result = new StringBuilder();
            int depth = 0;
            foreach (var c in json.Substring(json.IndexOf('[', start) + 1))
            {
                if (c == '{' && depth++ == 0) result.Append(c);
                else if (c == '}') depth--;
                else if (c == '[') depth++;
                else if (c == ']' && depth-- == 0) break;
            }
            return result.ToString();
        }
    }
}
