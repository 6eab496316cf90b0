using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    /// <summary>
    /// Works on the documents of the PPM exchange folder as Mode says: lists them, saves them to
    /// the archive, writes documents into the folder or converts a file.
    /// </summary>
    public class PPMExchangeEngine : SimpleDataTaskRunner
    {
        /// <summary>
        /// Extension of the document files in the exchange folder.
        /// </summary>
        public const string PmfExtension = ".pmf";

        public PPMExchangeEngine() : this(MuitineApplication.Environment)
        {
        }

        public PPMExchangeEngine(MuitineEnvironment environment) : base(environment, false)
        {
            Folder = environment?.CustomsModule?.ExportFolder?.Value;
        }

        public PPMExchangeMode Mode { get; set; }

        /// <summary>
        /// The exchange folder, or the file a conversion reads.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Where a conversion writes.
        /// </summary>
        public string ExportFolder { get; set; }

        /// <summary>
        /// The file a conversion works on.
        /// </summary>
        public PpmDocumentInfo Current { get; set; }

        /// <summary>
        /// The files a run works on; after DocumentReload, the files of the folder.
        /// </summary>
        public IEnumerable<IArchInfoHolder> CurrentList { get; set; } = Enumerable.Empty<IArchInfoHolder>();

        /// <summary>
        /// The open document Write puts into the folder.
        /// </summary>
        public MuitineDocumentHead Document { get; set; }

        /// <summary>
        /// Kind and identities of the archived documents CopyFromMdfToPmfFolder copies.
        /// </summary>
        public MuitineDocumentType DocumentKind { get; set; }

        public List<string> Identities { get; set; }

        protected override void RunAction()
        {
            switch (Mode)
            {
                case PPMExchangeMode.DocumentReload:
                    CurrentList = ReadFolder();
                    break;
                case PPMExchangeMode.ZoneDocumentSaveToArchive:
                    SaveToArchive(false);
                    break;
                case PPMExchangeMode.ZoneDeleteToArchive:
                    SaveToArchive(true);
                    break;
                case PPMExchangeMode.Write:
                    Write(Document);
                    break;
                case PPMExchangeMode.CopyFromMdfToPmfFolder:
                    foreach (var identity in Identities ?? new List<string>())
                    {
                        var document = MuitineDocumentHead.GetEmptyDocumentByType(DocumentKind);
                        if (!document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = DocumentKind, Identity = identity, Mode = Fendezo.Klevas.Core.Orm.DocumentEngineMode.Read }, true))
                            throw document.LoadException ?? new InvalidOperationException(identity);
                        Write(document);
                    }
                    break;
                case PPMExchangeMode.ZoneDocumentExportMdasXml:
                    File.WriteAllBytes(ExportFolder, EmvSystemCommunicator.BuildMessage(Open(Current)));
                    break;
                case PPMExchangeMode.ZonePpmJsonExport:
                    ExportFolder = Path.Combine(ExportFolder, Path.ChangeExtension(Current.FileName, ".json"));
                    File.WriteAllText(ExportFolder, BdPPMFormat.ReadFile(Current.FullFileName).ToString());
                    break;
                default:
                    // Converting a PPM file to DBF is not in the repository.
                    throw new NotSupportedException($"PPM {Mode}: the PPM file format is not part of this program's sources.");
            }
        }

        /// <summary>
        /// Writes the document as a .pmf file of the exchange folder: a declaration as its
        /// BdPPMFormat writes it, another document whole under its kind and identity, with the
        /// kinds of its first part.
        /// </summary>
        private void Write(MuitineDocumentHead document)
        {
            if (document is BDDocument bd)
            {
                new BdPPMFormat(bd).SaveTo(Folder, null);
                return;
            }
            // The kind its class is registered under opens it again (an EUR.1 calls itself Eur1);
            // a class of several kinds (H6, H7) keeps the document's own.
            var kind = document.DocumentKind.GetClrType() == document.GetType() ? document.DocumentKind : MuitineDocumentTypeExtension.ClrTypePackageTypeMap[document.GetType()];
            var data = new Newtonsoft.Json.Linq.JObject
            {
                ["Kind"] = kind.ToString(),
                ["Reference"] = document.IdentityString,
                ["Document"] = BDDocument.GetValues(document),
                ["Kinds"] = new Newtonsoft.Json.Linq.JObject(document.Parts.Take(1).SelectMany(part => Smgs.DocumentRowMapper.GetKinds(part)
                    .Select(property => new Newtonsoft.Json.Linq.JProperty(property.Name, property.GetValue(part).ToString()))))
            };
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, kind + "_" + Guid.NewGuid().ToString("N") + PmfExtension), data.ToString());
        }

        private List<IArchInfoHolder> ReadFolder()
        {
            var result = new List<IArchInfoHolder>();
            if (string.IsNullOrWhiteSpace(Folder) || !Directory.Exists(Folder))
                return result;
            foreach (var file in Directory.EnumerateFiles(Folder, "*" + PmfExtension).OrderBy(item => item))
            {
                var data = BdPPMFormat.ReadFile(file);
                result.Add(new PpmDocumentInfo
                {
                    DocumentKind = (MuitineDocumentType)Enum.Parse(typeof(MuitineDocumentType), (string)data["Kind"]),
                    DocumentReference = (string)data["Reference"],
                    // A declaration's exporter (box 2) and importer (box 8), which the list shows and searches.
                    DocumentExporter = (string)data["Header"]?["D02_Title1"],
                    DocumentImporter = (string)data["Header"]?["D08_Title1"],
                    FullFileName = file,
                    DocumentDate = File.GetLastWriteTime(file)
                });
            }
            return result;
        }

        /// <summary>
        /// The document of a file of the folder, opened without the user interface.
        /// </summary>
        private static MuitineDocumentHead Open(PpmDocumentInfo info)
        {
            var document = MuitineDocumentHead.GetEmptyDocumentByType(info.DocumentType);
            if (!document.PrepareData(info.GetEditArgs(), true))
                throw document.LoadException ?? new InvalidOperationException(info.FileName);
            return document;
        }

        /// <summary>
        /// Opens each file's document without the user interface and saves it to the archive;
        /// with removeFile the file leaves the exchange folder afterwards.
        /// </summary>
        private void SaveToArchive(bool removeFile)
        {
            var items = CurrentList.Select(PpmDocumentInfo.FromIArchInfoHolder).ToList();
            for (int index = 0; index < items.Count; index++)
            {
                if (IsCancellationRequested)
                    return;
                var info = items[index];
                LogBegin(info.FileName, (index + 1) * 100m / items.Count);
                Open(info).ToArchive();
                if (removeFile && File.Exists(info.FullFileName))
                    File.Delete(info.FullFileName);
                LogEnd(info.FileName);
            }
        }
    }
}
