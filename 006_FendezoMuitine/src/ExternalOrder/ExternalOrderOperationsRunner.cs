using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// Runs an operation of the external order service (CCCloud) for a declaration, a list of
    /// declarations or the documents of an order.
    /// </summary>
    public class ExternalOrderOperationsRunner : SimpleDataTaskRunner
    {
        public ExternalOrderOperationsRunner(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        /// <summary>
        /// Raised when the PIN must be corrected before the operation goes on; Cancel stops it.
        /// </summary>
        public event Action<ExternalOrderOperationsRunner, CancelEventArgs> AssignPINformCaller;

        public ExternalOrderOperationMode Mode { get; set; }

        public ExternalOrderDescriptor Source { get; set; }

        public BDDocument Document { get; set; }

        public IEnumerable<string> BdIdentities { get; set; }

        public IEnumerable<ExternalOrderDocument> LrnList { get; set; }

        /// <summary>
        /// Folder the service's answers are imported into.
        /// </summary>
        public string ImportDirectory { get; set; }

        public FoxCommunicatorCommandDescriptor CommandDescriptor { get; set; }

        /// <summary>
        /// The service's address (the core module's PAR_CCLOUDAPIURL parameter) ending with "/".
        /// </summary>
        private string Address => ((MuitineEnvironment)Environment).CoreModule.PAR_CCLOUDAPIURL.Value.TrimEnd('/') + "/";

        /// <summary>
        /// Receive fills Source with the order of its PIN (or LRN, MRN) and its documents; Declare
        /// makes Source.BD from the first of LrnList (an empty declaration when none) under the
        /// order's PIN; SendBdDocument and SendBdList send declarations to the order of their PIN;
        /// AssignPin gives Document the PIN of an order the service holds.
        /// </summary>
        protected override void RunAction()
        {
            switch (Mode)
            {
                case ExternalOrderOperationMode.Receive:
                    var query = !string.IsNullOrWhiteSpace(Source.Pin) ? "pin=" + Uri.EscapeDataString(Source.Pin)
                        : !string.IsNullOrWhiteSpace(Source.Lrn) ? "lrn=" + Uri.EscapeDataString(Source.Lrn) : "mrn=" + Uri.EscapeDataString(Source.Mrn ?? "");
                    var order = JObject.Parse(Download("orders?" + query));
                    Source.Pin = (string)order["Pin"];
                    Source.Url = (string)order["Url"];
                    Source.Documents.Clear();
                    // Each document comes with its declaration in XML, the form the list's Open writes and opens.
                    Source.Documents.AddRange(order["Documents"].Select(item => new ExternalOrderDocument
                    {
                        FileName = (string)item["FileName"], Lrn = (string)item["Lrn"], Mrn = (string)item["Mrn"],
                        XmlData = new ExternalOrderXmlData { Identity = (string)item["Lrn"], Content = JsonConvert.DeserializeXNode(Download($"orders/{Uri.EscapeDataString(Source.Pin)}/{Uri.EscapeDataString((string)item["FileName"])}"), "Document", true).Root }
                    }));
                    Source.IsLoaded = true;
                    LogMessage($"PIN {Source.Pin}: {Source.Documents.Count}");
                    break;
                case ExternalOrderOperationMode.Declare:
                case ExternalOrderOperationMode.DeclareAuthorized:
                    var source = new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New };
                    var document = LrnList?.FirstOrDefault();
                    if (document != null)
                    {
                        var file = Path.Combine(ImportDirectory ?? ((ApplicationEnvironmentCore)Environment).WorkDirectory, $"{Source.Pin}_{document.FileName}");
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllText(file, Download($"orders/{Uri.EscapeDataString(Source.Pin)}/{Uri.EscapeDataString(document.FileName)}"));
                        source.Source = new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.MDF, PmfFile = file };
                    }
                    Source.BD = new BDDocument();
                    Source.BD.PrepareData(source, true);
                    Source.BD.Header.CCCloudPin.Value = Source.Pin;
                    break;
                case ExternalOrderOperationMode.SendBdDocument:
                    Send(Document);
                    break;
                case ExternalOrderOperationMode.SendBdList:
                    foreach (var identity in BdIdentities)
                    {
                        var bd = new BDDocument();
                        bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Identity = identity, Mode = DocumentEngineMode.Read }, true);
                        Send(bd);
                    }
                    break;
                case ExternalOrderOperationMode.AssignPin:
                    var args = new CancelEventArgs();
                    // The PIN form is shown on the UI thread; the runner runs on its own.
                    if (UiSystem.Invoke(() => { AssignPINformCaller?.Invoke(this, args); return args.Cancel; }))
                        return;
                    if (string.IsNullOrWhiteSpace(Source.Pin))
                        throw new ExternalOrderException(Lang.GetString("MustEnterPIN"));
                    Download("orders?pin=" + Uri.EscapeDataString(Source.Pin));
                    Document.Header.CCCloudPin.Value = Source.Pin;
                    Document.ToArchive();
                    LogMessage($"{Document.RegistrationNumber}: PIN {Source.Pin}");
                    break;
                default:
                    throw new NotSupportedException($"{nameof(ExternalOrderOperationsRunner)}.{Mode}");
            }
        }

        private string Download(string path)
        {
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                return client.DownloadString(Address + path);
        }

        /// <summary>
        /// Posts the declaration in its PPM form to the order of its PIN and logs the answer.
        /// </summary>
        private void Send(BDDocument bd)
        {
            var pin = bd.Header.CCCloudPin.Value;
            if (string.IsNullOrWhiteSpace(pin))
                throw new ExternalOrderException(Lang.GetString("MustEnterPIN"));
            bd.PreparePpmFormat();
            var file = bd.PpmFormat.SaveTo(Path.Combine(((ApplicationEnvironmentCore)Environment).WorkDirectory, "CCCloud"), null);
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                LogMessage(client.UploadString(Address + $"orders/{Uri.EscapeDataString(pin)}/declarations", File.ReadAllText(file)));
            }
        }
    }
}
