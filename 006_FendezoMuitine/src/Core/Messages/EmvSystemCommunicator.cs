using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Fendezo.MDAS;
using Fendezo.Framework.Core;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Sends a document as a customs message through the EMV gateway, or reads the gateway's new
    /// messages, as Mode says; the outcome is in Result.
    /// </summary>
    public class EmvSystemCommunicator : SimpleDataTaskRunner
    {
        public EmvSystemCommunicator() : base(MuitineApplication.Environment, false)
        {
        }

        public EmvSystemCommunicatorCaller Caller { get; set; }

        public TraderApplicationMode Mode { get; set; }

        /// <summary>
        /// The document the message is made from.
        /// </summary>
        public object Source { get; set; }

        /// <summary>
        /// The message class to send the document as.
        /// </summary>
        public Type TargetType { get; set; }

        /// <summary>
        /// Narrows the messages read from the gateway.
        /// </summary>
        public TraderMessagesFilter Filter { get; set; }

        /// <summary>
        /// The file or folder the run writes to (a message saved as XML, an export).
        /// </summary>
        public string FileName { get; set; }

        public object AdditionalData { get; set; }

        /// <summary>
        /// The kind of the documents the run is for.
        /// </summary>
        public MuitineDocumentType DocumentType { get; set; }

        public EmvSystemCommunicatorResult Result { get; private set; } = new EmvSystemCommunicatorResult();

        /// <summary>
        /// The connections of the group of systems: the gateway's own, NTKS and MDAS, each with its
        /// (not yet read) settings.
        /// </summary>
        public IEnumerable<TraderApplicationRunner> GetCommunicators(EmvSystems systems)
        {
            yield return new TraderApplicationRunner(CustomsSystemName.EMV, new EmvParameters());
            yield return new TraderApplicationRunner(CustomsSystemName.NTKS, new NtksParameters());
            yield return new TraderApplicationRunner(CustomsSystemName.MDAS, new MdasParameters());
        }

        /// <summary>
        /// Saving writes the document's message to FileName; Send posts it (signed, see Sign) to the gateway
        /// (PAR_EMVADDRESS/messages) and keeps it and the answer in the trader log; Synchronize
        /// asks the gateway the state of each record still awaiting messages.
        /// </summary>
        protected override void RunAction()
        {
            Result = new EmvSystemCommunicatorResult();
            LogHeader(Lang.GetString("AtnaujintiPranesimuBukle"));
            try
            {
                var document = Source as MuitineDocumentHead;
                // A new message (NewMdas) is sent as its own values, as the class TargetType, under its LRN; a
                // document as TargetType too when one is named (an arrival's CC007A or CC044A).
                var message = Source as NewMdas;
                if (Mode == TraderApplicationMode.Saving || Mode == TraderApplicationMode.Send || Mode == TraderApplicationMode.MessageSending)
                    Result.GeneratedXmlContents = message == null ? BuildMessage(document, TargetType?.Name ?? document.DocumentKind.ToString(), document.RegistrationNumber) : BuildMessage(message, TargetType?.Name ?? "", message.DivLrn);
                if (Mode == TraderApplicationMode.Saving)
                    File.WriteAllBytes(FileName, Result.GeneratedXmlContents);
                else if (Mode == TraderApplicationMode.Send || Mode == TraderApplicationMode.MessageSending)
                    Send(message?.DivLrn ?? document.RegistrationNumber, (document as BDDocument)?.Header.D07.D07.Value);
                else
                    foreach (var log in OrmEntityRowCore.CreateList<TraderLog>(Environment, new Expression().Eq(nameof(TraderLog.lreceive), true)).ToList()
                        .Where(log => string.IsNullOrEmpty(Filter?.Lrn) || log.LRN == Filter.Lrn).Where(log => string.IsNullOrEmpty(Filter?.Mrn) || log.MRN == Filter.Mrn))
                        Apply(log, null, Exchange(HttpMethod.Get, "messages/" + Uri.EscapeDataString(log.LRN), null));
            }
            catch (Exception ex)
            {
                Result.Exception = ex;
            }
            if (Result.Exception != null && !(Result.ExecuteLog ?? "").Contains(Result.Exception.Message))
            {
                Result.ExecuteLog += Result.Exception.Message;
                LogMessage(Result.Exception.Message, true);
            }
            Result.FullExecuteLog = Result.ExecuteLog;
        }

        /// <summary>
        /// The document as a message: its filled items under their groups' names.
        /// </summary>
        public static byte[] BuildMessage(MuitineDocumentHead document)
        {
            return BuildMessage(document, document.DocumentKind.ToString(), document.RegistrationNumber);
        }

        private static byte[] BuildMessage(DocumentGroup document, string kind, string lrn)
        {
            var root = new XElement("Message", new XAttribute("kind", kind), new XAttribute("lrn", lrn ?? ""));
            foreach (var item in document.GetDocumentItems().OfType<IDocument>())
            {
                var valueObject = ((IDocumentItem)item).ValueObject;
                var value = Convert.ToString(valueObject, CultureInfo.InvariantCulture);
                if (string.IsNullOrWhiteSpace(value) || item is DocumentGroup || item.Name == null
                    || valueObject is ValueType && valueObject.Equals(Activator.CreateInstance(valueObject.GetType())))
                    continue;
                var path = item.Name;
                for (var parent = item.Parent; parent != null && parent != document; parent = parent.Parent)
                    if (!string.IsNullOrEmpty(parent.Name))
                        path = parent.Name + "." + path;
                root.Add(new XElement("Item", new XAttribute("name", path), value.Trim()));
            }
            // A document without items (a register row, a new message) is sent as its own values.
            if (!root.HasElements)
                AddValues(root, document, "");
            return Encoding.UTF8.GetBytes(root.ToString());
        }

        /// <summary>
        /// The row's own values, named after prefix, and those of the rows of its lists (a new
        /// message's goods rows and their documents), numbered from 1 under the list's name.
        /// </summary>
        private static void AddValues(XElement root, object row, string prefix)
        {
            foreach (var property in row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0 && typeof(IEnumerable<OrmEntityRowCore>).IsAssignableFrom(property.PropertyType))
                {
                    var number = 0;
                    foreach (var item in (IEnumerable<OrmEntityRowCore>)property.GetValue(row, null) ?? Enumerable.Empty<OrmEntityRowCore>())
                        if (!item.IsDeleted)
                            AddValues(root, item, prefix + property.Name + "." + ++number + ".");
                    continue;
                }
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var valueObject = property.CanRead && property.CanWrite && (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal))
                    ? property.GetValue(row, null) : null;
                if (valueObject != null && !string.IsNullOrWhiteSpace(valueObject.ToString()) && !(valueObject is ValueType && valueObject.Equals(Activator.CreateInstance(valueObject.GetType()))))
                    root.Add(new XElement("Item", new XAttribute("name", prefix + property.Name), Convert.ToString(valueObject, CultureInfo.InvariantCulture).Trim()));
            }
        }

        private void Send(string lrn, string number)
        {
            var log = OrmEntityRowCore.CreateList<TraderLog>(Environment, new Expression().Eq(nameof(TraderLog.LRN), lrn)).FirstOrDefault()
                ?? new TraderLog { EnvironmentCore = Environment, LRN = lrn, cbdidnr = number ?? lrn, clrnnum = lrn, ddekl = DateTime.Now, ExternalSystem = CustomsSystemName.MDAS };
            Result.GeneratedXmlContents = Sign(Result.GeneratedXmlContents);
            var answer = Exchange(HttpMethod.Post, "messages", Result.GeneratedXmlContents);
            Apply(log, Result.GeneratedXmlContents, answer);
        }

        /// <summary>
        /// The message signed with the certificate of the EMV settings (EmvParameters.SignCert), when one is
        /// set: an enveloped XML signature with the certificate in its KeyInfo.
        /// </summary>
        private static byte[] Sign(byte[] message)
        {
            var parameters = new EmvParameters();
            parameters.Initialize();
            if (string.IsNullOrWhiteSpace(parameters.SignCert))
                return message;
            var certificate = new MDASCertificate();
            certificate.SetThumbPrint(parameters.SignCert);
            if (!certificate.FindCertificateInStore() || !certificate.m_certificate.HasPrivateKey)
                throw new InvalidOperationException(Lang.GetString("MdasSertifikatasNerastas"));
            var document = new XmlDocument { PreserveWhitespace = true };
            document.Load(new MemoryStream(message));
            var signed = new SignedXml(document) { SigningKey = certificate.m_certificate.GetRSAPrivateKey() };
            var reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.KeyInfo.AddClause(new KeyInfoX509Data(certificate.m_certificate));
            signed.ComputeSignature();
            document.DocumentElement.AppendChild(document.ImportNode(signed.GetXml(), true));
            return Encoding.UTF8.GetBytes(document.OuterXml);
        }

        /// <summary>
        /// The gateway's answer: an Answer element with a status (Accepted, Refused, Malformed),
        /// the LRN and MRN, and the reason as text.
        /// </summary>
        private XElement Exchange(HttpMethod method, string path, byte[] body)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, MuitineApplication.Environment.EmvModule.PAR_EMVADDRESS.Value.TrimEnd('/') + "/" + path))
            {
                if (body != null)
                    request.Content = new ByteArrayContent(body);
                var response = client.SendAsync(request).Result;
                return XElement.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Keeps the answer (and the message it answers) in the record's log and files; an answer
        /// other than Accepted ends the run with its reason.
        /// </summary>
        private void Apply(TraderLog log, byte[] sent, XElement answer)
        {
            var status = (string)answer.Attribute("status");
            var reason = answer.Value;
            var text = log.LRN + ": " + status + " " + (string)answer.Attribute("mrn") + " " + reason;
            Result.ExecuteLog += text + "\r\n";
            LogMessage(text, status != "Accepted");
            if (status == "Accepted" && log.MRN == (string)answer.Attribute("mrn") && sent == null)
                return;
            log.cstatus = status + (reason.Length > 0 ? ": " + reason : "");
            log.claststat = status == "Accepted" ? "" : "E";
            log.tlaststat = DateTime.Now;
            log.lreceive = log.lactive = status == "Accepted";
            if (status == "Accepted")
            {
                log.MRN = log.cmrnnum = (string)answer.Attribute("mrn");
                log.dmrn = log.dmrn ?? DateTime.Now;
            }
            log.Save();
            var directory = Directory.CreateDirectory(MuitineApplication.Environment.EmvModule.EmvSystemDirectory).FullName;
            if (sent != null)
                Keep(log, directory, "sent", sent);
            Keep(log, directory, status, Encoding.UTF8.GetBytes(answer.ToString()));
            Result.LastUpdated.Add(log);
            Result.LastUpdatedBd = log;
            if (status != "Accepted")
                Result.Exception = new FendezoException(log.LRN + ": " + log.cstatus);
        }

        private void Keep(TraderLog log, string directory, string name, byte[] contents)
        {
            var file = Path.Combine(directory, log.ilogid + "-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + name + ".xml");
            File.WriteAllBytes(file, contents);
            new TraderLogMessages { EnvironmentCore = Environment, ilogid = log.ilogid, tmessage = DateTime.Now, cmessage = name, cfile = file }.Save();
        }
    }
}
