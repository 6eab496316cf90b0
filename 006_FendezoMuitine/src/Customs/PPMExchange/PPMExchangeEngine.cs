using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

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

        /// <summary>
        /// A failure is thrown on (the default), so the progress window passes it to its caller's
        /// error box.
        /// </summary>
        public PPMExchangeEngine(MuitineEnvironment environment) : base(environment)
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
                case PPMExchangeMode.ZonePpmDbfExport:
                    ExportFolder = WriteDbf(Current, ExportFolder);
                    break;
                default:
                    throw new NotSupportedException($"PPM {Mode}");
            }
        }

        /// <summary>
        /// Writes the document as a .pmf file of the exchange folder: a declaration as its
        /// BdPPMFormat writes it, another document whole under its kind and identity, with the
        /// kinds of its first part. A document never saved is saved to its archive first (once the
        /// folder is made), so the file carries the number it is kept under (as the list's new
        /// entry waybill stores a file's document before it refers to it), and a later copy
        /// replaces its file.
        /// </summary>
        private void Write(MuitineDocumentHead document)
        {
            Directory.CreateDirectory(Folder);
            if (document.IsNew)
                document.ToArchive();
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
            File.WriteAllText(Path.Combine(Folder, kind + "_" + document.IdentityString + PmfExtension), data.ToString());
        }

        /// <summary>
        /// Writes a file of the folder as .dbf tables into folder and gives the first: a table named
        /// as the file with the declaration's header (another document's values) as its record, and
        /// for a declaration the table of that name and "_goods" with a record a good.
        /// </summary>
        private static string WriteDbf(PpmDocumentInfo info, string folder)
        {
            var data = BdPPMFormat.ReadFile(info.FullFileName);
            var file = Path.Combine(folder, Path.GetFileNameWithoutExtension(info.FileName));
            WriteDbf(file + ".dbf", new[] { (JObject)(data["Header"] ?? data["Document"]) });
            if (data["Goods"] is JArray goods)
                WriteDbf(file + "_goods.dbf", goods.OfType<JObject>().ToList());
            return file + ".dbf";
        }

        /// <summary>
        /// A field for each value of the records that is not a list: named by its first ten
        /// characters (the most a .dbf field name holds; a later name that cuts to the same one is
        /// left out), text of at most 254 characters, a number, a logical.
        /// </summary>
        private static void WriteDbf(string file, IList<JObject> records)
        {
            var fields = new List<KeyValuePair<string, DbfField>>();
            foreach (var property in records.SelectMany(record => record.Properties()))
            {
                var name = property.Name.Length > 10 ? property.Name.Substring(0, 10) : property.Name;
                if (!(property.Value is JValue value) || value.Value == null || fields.Any(item => string.Equals(item.Value.Name, name, StringComparison.OrdinalIgnoreCase)))
                    continue;
                var type = value.Value is bool ? typeof(bool) : value.Value is string ? typeof(string) : typeof(double);
                fields.Add(new KeyValuePair<string, DbfField>(property.Name, DbfField.Create(name, type)));
            }

            using (var writer = new DbfWriter(file, fields.Select(item => item.Value).ToList(), Encoding.GetEncoding(1257)))
                foreach (var record in records)
                    writer.Write(fields.ToDictionary(item => item.Value.Name, item => GetDbfValue(record[item.Key] as JValue, item.Value)));
        }

        private static object GetDbfValue(JValue value, DbfField field)
        {
            if (value?.Value == null)
                return null;
            if (field.FieldType == DbfType.Character)
                return value.ToString();
            return field.FieldType == DbfType.Logical ? (object)Convert.ToBoolean(value.Value) : Convert.ToDouble(value.Value);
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
