using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExchange;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs
{
    /// <summary>
    /// Moves documents of one kind between the program and the PPM exchange (the exchange folder
    /// and its server), in the way Mode says. The document kinds' exporters give the kind.
    /// </summary>
    public class PPMExporter : SimpleDataTaskRunner
    {
        public PPMExporter() : base(MuitineApplication.Environment, true)
        {
        }

        /// <summary>
        /// The exchange folder; by default the customs module's export folder.
        /// </summary>
        public string Folder { get; set; } = MuitineApplication.Environment?.CustomsModule?.ExportFolder?.Value;

        public event Action<string, CancelEventArgs> ShowConfirmRequest;

        public PPMExporterMode Mode { get; set; }

        /// <summary>
        /// The class of the documents this exporter moves.
        /// </summary>
        public virtual Type HeadDocumentType => null;

        /// <summary>
        /// The name the exporter is shown and kept by.
        /// </summary>
        public virtual string KeyName => HeadDocumentType?.Name ?? GetType().Name;

        /// <summary>
        /// The open documents the run works on.
        /// </summary>
        public List<MuitineDocumentHead> HeadDocument { get; set; } = new List<MuitineDocumentHead>();

        /// <summary>
        /// Identities of the archived documents the run works on.
        /// </summary>
        public List<string> Identities { get; set; }

        public string ContactPerson { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNo { get; set; }

        public string Server { get; set; }

        public int Port { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// What the last check found wrong, or empty.
        /// </summary>
        public string CheckResultsMessage { get; private set; } = "";

        /// <summary>
        /// The exchange folder holds files.
        /// </summary>
        public bool ExportFilesExists => !string.IsNullOrWhiteSpace(Folder) && Directory.Exists(Folder) && Directory.EnumerateFiles(Folder).Any();

        /// <summary>
        /// Asks the user; false when the user said no.
        /// </summary>
        protected bool Confirm(string text)
        {
            var args = new CancelEventArgs();
            ShowConfirmRequest?.Invoke(text, args);
            return !args.Cancel;
        }

        protected override void RunAction()
        {
            CheckResultsMessage = "";
            switch (Mode)
            {
                case PPMExporterMode.Check:
                    if (string.IsNullOrWhiteSpace(Folder) || !Directory.Exists(Folder))
                        CheckResultsMessage = Fendezo.Klevas.Lang.GetString("PMFKatalogas") + ": " + Folder;
                    if (!string.IsNullOrEmpty(CheckResultsMessage))
                        throw new InvalidOperationException(CheckResultsMessage);
                    return;
                case PPMExporterMode.Head:
                case PPMExporterMode.ExportToPpm:
                    // The open documents, then the archived ones of the identities, into the folder.
                    foreach (var document in HeadDocument.Where(item => item != null))
                        RunEngine(PPMExchangeMode.Write, engine => engine.Document = document);
                    if (Identities?.Count > 0)
                        RunEngine(PPMExchangeMode.CopyFromMdfToPmfFolder, engine => { engine.DocumentKind = MuitineDocumentTypeExtension.ClrTypePackageTypeMap[HeadDocumentType]; engine.Identities = Identities; });
                    return;
                case PPMExporterMode.ImportFromPpm:
                    RunEngine(PPMExchangeMode.ZoneDocumentSaveToArchive, engine => engine.CurrentList = GetFolderDocuments().ToList());
                    return;
                case PPMExporterMode.DeleteFromPpm:
                    var files = GetFolderDocuments().Where(item => Identities?.Contains(item.DocumentReference) == true).ToList();
                    if (files.Count == 0 || !Confirm(Fendezo.Klevas.Lang.GetString("DeklaracijuSalinimas") + ": " + files.Count))
                        return;
                    foreach (var file in files)
                        File.Delete(file.FullFileName);
                    return;
                case PPMExporterMode.PPMSend:
                    // Each declaration goes to support in its PPM file, with the sender's contacts.
                    foreach (var bd in HeadDocument.OfType<BDDocument>())
                    {
                        bd.PreparePpmFormat();
                        bd.PpmFormat.Save(PPMDocumentLocation.Temp, null, false);
                        var message = new Core.Support.SupportMailMessage { UserName = ContactPerson ?? "", UserMail = EmailAddress ?? "", UserPhone = PhoneNo ?? "", Subject = KeyName + " " + bd.RegistrationNumber, Body = Remarks ?? "" };
                        message.FillFromActiveBd(bd.PpmFormat);
                        message.Send();
                    }
                    return;
                default:
                    // What an exported project holds is not known from the callers.
                    throw new NotSupportedException($"PPM {Mode} of {KeyName}");
            }
        }

        private void RunEngine(PPMExchangeMode mode, Action<PPMExchangeEngine> set)
        {
            var engine = new PPMExchangeEngine { Mode = mode, Folder = Folder };
            set(engine);
            engine.Run();
            if (engine.IsError)
                throw engine.Exception;
        }

        /// <summary>
        /// The folder's files of the exporter's kind of document.
        /// </summary>
        private IEnumerable<PpmDocumentInfo> GetFolderDocuments()
        {
            var engine = new PPMExchangeEngine { Mode = PPMExchangeMode.DocumentReload, Folder = Folder };
            engine.Run();
            return engine.CurrentList.Select(PpmDocumentInfo.FromIArchInfoHolder).Where(item => HeadDocumentType == null || item.DocumentKind.GetClrType() == HeadDocumentType);
        }
    }
}
