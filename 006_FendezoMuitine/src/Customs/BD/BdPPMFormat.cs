using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// A declaration in the PPM exchange format: Save writes its PPM files and SavedFiles names
    /// them.
    /// </summary>
    public class BdPPMFormat
    {
        private readonly List<string> savedFiles = new List<string>();

        public BdPPMFormat(BDDocument document)
        {
            Document = document;
        }

        public BDDocument Document { get; private set; }

        /// <summary>
        /// The full paths of the files the last Save wrote.
        /// </summary>
        public IEnumerable<string> SavedFiles => savedFiles;

        /// <summary>
        /// Writes the declaration's PPM files to the location (fileName: the name they get, null
        /// for the document's own).
        /// </summary>
        public void Save(PPMDocumentLocation location, string fileName, bool showResult)
        {
            var folder = MuitineApplication.Environment?.WorkDirectory ?? Path.GetTempPath();
            var file = SaveTo(folder, fileName);
            if (showResult)
                Document.ShowWarning(file);
        }

        /// <summary>
        /// Writes the declaration as one .pmf file of the folder: its kind, number, header and goods.
        /// </summary>
        public string SaveTo(string folder, string fileName)
        {
            savedFiles.Clear();
            Directory.CreateDirectory(folder);
            var data = new JObject
            {
                ["Kind"] = MuitineDocumentType.BD.ToString(),
                ["Reference"] = Document.Header.D07.D07.Value,
                ["Header"] = BDDocument.GetValues(Document.Header),
                ["Goods"] = new JArray(Document.Goods.Select(BDDocument.GetValues))
            };
            var file = Path.Combine(folder, (fileName ?? "BD_" + (Document.Header.D07.D07.Value ?? Guid.NewGuid().ToString("N"))) + ".pmf");
            File.WriteAllText(file, data.ToString(Formatting.Indented));
            savedFiles.Add(file);
            return file;
        }

        /// <summary>
        /// Reads a .pmf file the way SaveTo wrote it, or its XML form (root Document) as an
        /// external order holds it.
        /// </summary>
        public static JObject ReadFile(string file)
        {
            var text = File.ReadAllText(file);
            if (text.TrimStart().StartsWith("<"))
                text = JsonConvert.SerializeXNode(System.Xml.Linq.XDocument.Parse(text).Root, Formatting.None, true);
            return JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None });
        }
    }
}
