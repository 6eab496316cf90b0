// Stand-in for the vehicle register's public data search (the VehicleRegisterAddress of the settings), which the car
// form's body number check opens in the browser, listening on 127.0.0.1 only.
//   services/vehicle-registration/data-search            the search form (a field VIN)
//   services/vehicle-registration/data-search?VIN=<body> (or the form posted) the vehicles its folder holds with that body number
// The vehicles are the lines of <folder>/vehicles.txt: body number;make;model;first registration;state.
// usage: mono vehicleregister.exe [port] [folder]   (default 5011, the folder "vehicles" in the current one)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Muitine.Stubs.VehicleRegister
{
    public static class Program
    {
        private static string folder;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5011;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "vehicles");
            HttpStandIn.Serve(port, $"Vehicle register stand-in on http://127.0.0.1:{port}/ with {folder}", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery}");
            if (path != "services/vehicle-registration/data-search")
            {
                context.Response.StatusCode = 404;
                return;
            }
            var query = context.Request.QueryString;
            if (context.Request.HttpMethod == "POST")
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    query = HttpUtility.ParseQueryString(reader.ReadToEnd());
            string vin = query["VIN"]?.Trim() ?? "";
            var page = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>Paieška</title></head><body>");
            page.Append("<form method=\"post\" action=\"data-search\">VIN <input name=\"VIN\" value=\"")
                .Append(HttpUtility.HtmlAttributeEncode(vin)).Append("\"> <input type=\"submit\" value=\"Ieškoti\"></form>");
            if (vin.Length > 0)
            {
                var file = Path.Combine(folder, "vehicles.txt");
                var found = (File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0])
                    .Select(line => line.Split(';'))
                    .Where(fields => string.Equals(fields[0].Trim(), vin, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (found.Count == 0)
                    page.Append("<p id=\"result\">").Append(HttpUtility.HtmlEncode(vin)).Append(": nerasta</p>");
                else
                {
                    page.Append("<table id=\"result\">");
                    foreach (var fields in found)
                        page.Append("<tr>").Append(string.Concat(fields.Select(field => "<td>" + HttpUtility.HtmlEncode(field.Trim()) + "</td>"))).Append("</tr>");
                    page.Append("</table>");
                }
            }
            var bytes = Encoding.UTF8.GetBytes(page.Append("</body></html>").ToString());
            context.Response.StatusCode = 200;
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
