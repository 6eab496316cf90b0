// Stand-in for the customs BAP site (bap.lrmuitine.lt; the BapAddress of the settings), listening on 127.0.0.1 only.
// It answers what the program's BAP certificate wizard takes from it and what the user does there next:
//   GET bap-cas-app/request.inf   the certificate request template (an INF for certreq) whose sample holder the
//     wizard replaces: Vardenis (name), Pavardenis (surname) and el.pastas@pastas.lt (e-mail)
//   GET /   the page the wizard's link opens: a form to upload the request.csr the wizard made
//   POST bap-cas-app/certificate   the request uploaded (the form's file, or the request itself): its PKCS#10 request
//     (base64 between "-----BEGIN [NEW ]CERTIFICATE REQUEST-----" lines) is signed by the site's own authority (a key
//     made at its start) for two years and given back as the certificate file certnew.cer (DER), which the wizard then
//     registers; 400 when it holds no request or its signature does not match its key, 403 when it names no holder (CN)
// Anything else is answered 404.
// usage: mono bapsite.exe [port]   (default 5028)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Org.BouncyCastle.X509;

namespace Muitine.Stubs.BapSite
{
    public static class Program
    {
        private const string RequestTemplate = "[Version]\r\nSignature=\"$Windows NT$\"\r\n\r\n[NewRequest]\r\n"
            + "Subject = \"CN=Vardenis Pavardenis, E=el.pastas@pastas.lt\"\r\nKeyLength = 2048\r\nKeySpec = 1\r\nExportable = TRUE\r\n"
            + "MachineKeySet = FALSE\r\nRequestType = PKCS10\r\nHashAlgorithm = sha256\r\nKeyUsage = 0xa0\r\n";
        private static readonly CertificateAuthority authority = new CertificateAuthority("CN=BAP site stand-in authority");

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5028;
            HttpStandIn.Serve(port, $"BAP site stand-in on http://127.0.0.1:{port}/", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            string method = context.Request.HttpMethod;
            Console.WriteLine($"{method} /{path}");
            if (method == "GET" && path == "bap-cas-app/request.inf")
                Write(context.Response, 200, "application/octet-stream", Encoding.UTF8.GetBytes(RequestTemplate));
            else if (method == "GET" && path == "")
                Write(context.Response, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"><title>BAP</title></head><body>"
                    + "<form method=\"post\" action=\"bap-cas-app/certificate\" enctype=\"multipart/form-data\">request.csr <input type=\"file\" name=\"request\"> "
                    + "<input type=\"submit\" value=\"Pateikti\"></form></body></html>"));
            else if (method == "POST" && path == "bap-cas-app/certificate")
                Issue(context);
            else
                context.Response.StatusCode = 404;
        }

        private static void Issue(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
                body = reader.ReadToEnd();
            var pem = Regex.Match(body, "-----BEGIN (NEW )?CERTIFICATE REQUEST-----(.*?)-----END (NEW )?CERTIFICATE REQUEST-----", RegexOptions.Singleline);
            X509Certificate certificate;
            try
            {
                if (!pem.Success)
                    throw new InvalidDataException("No certificate request was sent");
                certificate = authority.Issue(Convert.FromBase64String(pem.Groups[2].Value));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Write(context.Response, 400, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message));
                return;
            }
            if (certificate == null)
            {
                Write(context.Response, 403, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("The request names no holder (CN)"));
                return;
            }
            Console.WriteLine($"Issued to {certificate.SubjectDN}");
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"certnew.cer\"");
            Write(context.Response, 200, "application/pkix-cert", certificate.GetEncoded());
        }

        private static void Write(HttpListenerResponse response, int status, string type, byte[] bytes)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
