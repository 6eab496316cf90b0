/*
 * Reads and writes print settings as XML: Document elements, each holding Form elements whose
 * attributes map to PrintForm properties. LoadXml builds the in-memory list, and every loaded form
 * gets Owner and GroupName from its parent. Save writes the whole list back to FilePath.
 * GetDocumentPrintData adds missing entries in memory only, so they reach disk only on a later
 * Save.
 */
using Fendezo.Muitine.Core.Application;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Fendezo.Muitine.Core.Print.Settings
{
    /// <summary>
    /// The print settings of all documents, kept in PrintData.xml in the user's directory.
    /// </summary>
    public class PrintData
    {
        private const string FileName = "PrintData.xml";

        public List<DocumentPrintData> Documents { get; } = new List<DocumentPrintData>();

        public string FilePath { get; private set; }

        public static string GetDefaultFilePath()
        {
            return Path.Combine(MuitineApplication.Environment.UserDirectory, FileName);
        }

        public static PrintData LoadXml()
        {
            return LoadXml(GetDefaultFilePath());
        }

        public static PrintData LoadXml(string filePath)
        {
            var result = new PrintData { FilePath = filePath };
            // A missing file gives an empty PrintData that still remembers the path, so a later
            // Save creates the file there.
            if (!File.Exists(filePath))
                return result;
            var root = XDocument.Load(filePath).Root;
            // Missing Name, Description or PrinterName attributes come back as null strings.
            foreach (var documentElement in root.Elements("Document"))
            {
                var document = new DocumentPrintData { Name = (string)documentElement.Attribute("Name") };
                foreach (var formElement in documentElement.Elements("Form"))
                {
                    document.FormDataList.Add(new PrintForm
                    {
                        Owner = result,
                        GroupName = document.Name,
                        Name = (string)formElement.Attribute("Name"),
                        Description = (string)formElement.Attribute("Description"),
                        PrinterName = (string)formElement.Attribute("PrinterName"),
                        PushDownMM = ReadInt(formElement, "PushDownMM", 0),
                        PushRightMM = ReadInt(formElement, "PushRightMM", 0),
                        EmptySpaceFromBottomInMM = ReadInt(formElement, "EmptySpaceFromBottomInMM", 0),
                        PrintCopyCount = ReadInt(formElement, "PrintCopyCount", 1),
                        PageSize = Enum.TryParse((string)formElement.Attribute("PageSize"), out PaperKind kind) ? kind : PaperKind.A4,
                        IsMainForm = (bool?)formElement.Attribute("IsMainForm") ?? false,
                        IsNew = false
                    });
                }
                result.Documents.Add(document);
            }
            return result;
        }

        private static int ReadInt(XElement element, string name, int defaultValue)
        {
            var text = (string)element.Attribute(name);
            // Parses in the invariant culture: "12" gives 12, while "12.5", "abc" or a missing
            // attribute give defaultValue.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public void Save()
        {
            // Null strings are written as "", so after a reload they read back as "" rather than
            // null. IsMainForm is written as "true" or "false", which LoadXml reads back.
            var root = new XElement("PrintData",
                Documents.Select(document => new XElement("Document",
                    new XAttribute("Name", document.Name ?? ""),
                    document.FormDataList.Select(form => new XElement("Form",
                        new XAttribute("Name", form.Name ?? ""),
                        new XAttribute("Description", form.Description ?? ""),
                        new XAttribute("PrinterName", form.PrinterName ?? ""),
                        new XAttribute("PushDownMM", form.PushDownMM.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("PushRightMM", form.PushRightMM.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("EmptySpaceFromBottomInMM", form.EmptySpaceFromBottomInMM.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("PrintCopyCount", form.PrintCopyCount.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("PageSize", form.PageSize.ToString()),
                        new XAttribute("IsMainForm", form.IsMainForm))))));
            var directory = Path.GetDirectoryName(FilePath);
            // A bare file name has no directory part, and nothing is created for it.
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            new XDocument(root).Save(FilePath);
        }

        public IEnumerable<PrintForm> GetGroupForms(string groupName)
        {
            // The match is exact and case-sensitive, unlike GetDocumentPrintData, so "Invoice" and
            // "invoice" are different groups here.
            return Documents.Where(item => item.Name == groupName).SelectMany(item => item.FormDataList);
        }

        /// <summary>
        /// The print settings of the named document; a document with no settings yet gets an
        /// entry with one main form of the same name.
        /// </summary>
        public DocumentPrintData GetDocumentPrintData(string name, params bool[] options)
        {
            // The lookup ignores case, so "Invoice" finds an entry saved as "INVOICE".
            var result = Documents.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
            if (result == null)
            {
                result = new DocumentPrintData { Name = name };
                result.FormDataList.Add(new PrintForm { Owner = this, GroupName = name, Name = name, Description = name, IsMainForm = true });
                // The new entry is added to the list at once, so later calls with the same name
                // return it.
                Documents.Add(result);
            }
            // Options are replaced on every call. A call with no options gets an empty array from
            // params, and an explicit null is also turned into an empty array.
            result.Options = options ?? new bool[0];
            return result;
        }
    }
}
