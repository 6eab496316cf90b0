// Stand-in for the customs side's EMV gateway and MDAS web service (the module parameters PAR_EMVADDRESS
// and PAR_WSADDRESS, e.g. http://127.0.0.1:5015/emv and http://127.0.0.1:5015/mdas), listening on
// 127.0.0.1 only. It answers the calls the program makes:
//   GET <address>/ping   the ping of the service: 200 with the service's path it was asked on
//   POST <address>/messages   a declaration's message (<Message kind lrn><Item name>value</Item>...):
//     400 <Answer status="Malformed"> when it is no such XML or has no LRN; <Answer status="Refused">
//     when it has neither a declaration type (item D001, or the kind H6/H7 of an IMDAS declaration) nor
//     an MRN (an arrival of a transit), or is unloading remarks (kind CC044AType) of an MRN whose arrival
//     (CC007AType) it hasn't registered, or carries an XML signature (enveloped, the certificate in its KeyInfo)
//     that does not verify; else it is registered under its MRN or a new one, kept while the stand-in runs with
//     the subject of the certificate that signed it, if signed, and answered <Answer status="Accepted" lrn mrn signer/>
//   POST <address>/certificates   a trader's certificate (DER): Accepted with its thumbprint and kept,
//     Refused when it is not valid now, 400 Malformed when it is no certificate
//   POST <address>/certificates/request   the certificate authority: a trader's certificate request (PKCS#10,
//     DER) is signed by the stand-in's own authority (a key made at its start) for two years and kept, answered
//     Accepted with its thumbprint and the certificate (DER, base64); Refused when it names no holder (CN),
//     400 Malformed when it is no request or its signature does not match its key
//   GET <address>/messages/<lrn>   the state of a registered declaration (its signer too), 404 Refused when unknown
// Anything else is answered 404.
// usage: mono emvgateway.exe [port]   (default 5015)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using System.Net;
using System.Text;

namespace Muitine.Stubs.EmvGateway
{
    public static class Program
    {
        private static readonly Dictionary<string, string> registered = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> signers = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> certificates = new Dictionary<string, string>();
        private static readonly CertificateAuthority authority = new CertificateAuthority("CN=EMV gateway stand-in authority");

        private static XElement Register(string text, HttpListenerResponse response)
        {
            XElement message;
            try { message = XElement.Parse(text); }
            catch (Exception ex)
            {
                response.StatusCode = 400;
                return new XElement("Answer", new XAttribute("status", "Malformed"), ex.Message);
            }
            string lrn = (string)message.Attribute("lrn");
            if (message.Name != "Message" || string.IsNullOrWhiteSpace(lrn))
            {
                response.StatusCode = 400;
                return new XElement("Answer", new XAttribute("status", "Malformed"), "No Message with an LRN");
            }
            string sentMrn = message.Elements("Item").Where(item => string.Equals((string)item.Attribute("name"), "MRN", StringComparison.OrdinalIgnoreCase)).Select(item => item.Value).FirstOrDefault();
            string kind = (string)message.Attribute("kind");
            if (sentMrn == null && kind != "H6" && kind != "H7" && !message.Elements("Item").Any(item => ((string)item.Attribute("name")).EndsWith("D001")))
                return new XElement("Answer", new XAttribute("status", "Refused"), new XAttribute("lrn", lrn), "No declaration type (D001) nor MRN");
            if (kind == "CC044AType" && !registered.ContainsKey(lrn))
                return new XElement("Answer", new XAttribute("status", "Refused"), new XAttribute("lrn", lrn), "No arrival (CC007A) of this MRN");
            string signer = Signer(text);
            if (signer == null)
                return new XElement("Answer", new XAttribute("status", "Refused"), new XAttribute("lrn", lrn), "The signature does not verify");
            if (!registered.TryGetValue(lrn, out string mrn))
                registered[lrn] = mrn = sentMrn ?? DateTime.Now.ToString("yy") + "LT" + (registered.Count + 1).ToString("D12");
            signers[lrn] = signer;
            return Accepted(lrn, mrn);
        }

        private static XElement Accepted(string lrn, string mrn)
        {
            return new XElement("Answer", new XAttribute("status", "Accepted"), new XAttribute("lrn", lrn), new XAttribute("mrn", mrn),
                signers.TryGetValue(lrn, out string signer) && signer != "" ? new XAttribute("signer", signer) : null);
        }

        /// <summary>
        /// The subject of the certificate (of its KeyInfo) a message's XML signature was made with; "" when it
        /// carries no signature, null when the signature does not verify.
        /// </summary>
        private static string Signer(string text)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(text);
            var signature = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
            if (signature == null)
                return "";
            try
            {
                var signed = new SignedXml(document);
                signed.LoadXml(signature);
                var certificate = signed.KeyInfo.OfType<KeyInfoX509Data>().SelectMany(data => data.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
                return certificate != null && signed.CheckSignature(certificate, true) ? certificate.Subject : null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        private static XElement RegisterCertificate(Stream body, HttpListenerResponse response)
        {
            var data = new MemoryStream();
            body.CopyTo(data);
            X509Certificate2 certificate;
            try { certificate = new X509Certificate2(data.ToArray()); }
            catch (Exception ex)
            {
                response.StatusCode = 400;
                return new XElement("Answer", new XAttribute("status", "Malformed"), ex.Message);
            }
            if (certificate.NotBefore > DateTime.Now || certificate.NotAfter < DateTime.Now)
                return new XElement("Answer", new XAttribute("status", "Refused"), "The certificate is not valid now");
            certificates[certificate.Thumbprint] = certificate.Subject;
            return new XElement("Answer", new XAttribute("status", "Accepted"), new XAttribute("thumbprint", certificate.Thumbprint), certificate.Subject);
        }

        private static XElement IssueCertificate(Stream body, HttpListenerResponse response)
        {
            var data = new MemoryStream();
            body.CopyTo(data);
            X509Certificate2 certificate;
            try
            {
                var issued = authority.Issue(data.ToArray());
                if (issued == null)
                    return new XElement("Answer", new XAttribute("status", "Refused"), "The request names no holder (CN)");
                certificate = new X509Certificate2(issued.GetEncoded());
            }
            catch (InvalidDataException ex)
            {
                response.StatusCode = 400;
                return new XElement("Answer", new XAttribute("status", "Malformed"), ex.Message);
            }
            certificates[certificate.Thumbprint] = certificate.Subject;
            return new XElement("Answer", new XAttribute("status", "Accepted"), new XAttribute("thumbprint", certificate.Thumbprint), Convert.ToBase64String(certificate.RawData));
        }

        private static void Answer(HttpListenerContext context, XElement answer)
        {
            Console.WriteLine(answer);
            var body = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5015;
            HttpStandIn.Serve(port, $"EMV gateway / MDAS stand-in on http://127.0.0.1:{port}/", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            Console.WriteLine($"{context.Request.HttpMethod} {path}");
            if (context.Request.HttpMethod == "GET" && path.EndsWith("/ping", StringComparison.OrdinalIgnoreCase))
            {
                var body = Encoding.UTF8.GetBytes(path.Substring(0, path.Length - "/ping".Length));
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else if (context.Request.HttpMethod == "POST" && path.EndsWith("/messages", StringComparison.OrdinalIgnoreCase))
                Answer(context, Register(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(), context.Response));
            else if (context.Request.HttpMethod == "POST" && path.EndsWith("/certificates", StringComparison.OrdinalIgnoreCase))
                Answer(context, RegisterCertificate(context.Request.InputStream, context.Response));
            else if (context.Request.HttpMethod == "POST" && path.EndsWith("/certificates/request", StringComparison.OrdinalIgnoreCase))
                Answer(context, IssueCertificate(context.Request.InputStream, context.Response));
            else if (context.Request.HttpMethod == "GET" && path.Contains("/messages/"))
            {
                string lrn = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
                if (registered.TryGetValue(lrn, out string mrn))
                    Answer(context, Accepted(lrn, mrn));
                else
                {
                    context.Response.StatusCode = 404;
                    Answer(context, new XElement("Answer", new XAttribute("status", "Refused"), new XAttribute("lrn", lrn), "No declaration of this LRN"));
                }
            }
            else
                context.Response.StatusCode = 404;
        }
    }
}
