/*
 * Saves, as a small XML file in the user directory, the list of documents that are open, and
 * replays that list later. Run acts on Mode. Initialize reads the file and raises ExecuteRequest
 * once for each entry. Editing and AttachCurrentBd merge new entries into the stored list. Update
 * and Close overwrite the list with the current documents, and ask the user interface through
 * ActiveDocumentsRequest when ActiveDocuments is null. The two clearing modes delete the file.
 * Mode and the document properties must be set before Run is called. ReadList and WriteList must
 * use the same element and attribute names.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Keeps the list of the documents the user is working on (CurrentDocuments.xml in the user's
    /// directory), so that the documents open when the program closed are opened again at the
    /// next start.
    /// </summary>
    public class CurrentMuitineDocumentsManager
    {
        private const string FileName = "CurrentDocuments.xml";

        private readonly MuitineEnvironment environment;
        private readonly ILogger logger;

        public CurrentMuitineDocumentsManager(MuitineEnvironment environment, ILogger logger)
        {
            this.environment = environment;
            this.logger = logger;
        }

        /// <summary>
        /// Asks the user interface to open a document.
        /// </summary>
        public event Action<MuitineDocumentEditArgs> ExecuteRequest;

        /// <summary>
        /// Asks the user interface for the documents open in it.
        /// </summary>
        public event Action<CurrentDocumentsEventArgs> ActiveDocumentsRequest;

        public CurrentMuitineDocumentsManagerMode Mode { get; set; }

        /// <summary>
        /// The document of the active window, or null.
        /// </summary>
        public MuitineDocumentHead ActiveMuitineDocument { get; set; }

        /// <summary>
        /// The documents the run is about; when not given they are asked from the user interface.
        /// </summary>
        public IEnumerable<MuitineDocumentHead> ActiveDocuments { get; set; }

        /// <summary>
        /// When false, errors of a run are logged instead of thrown.
        /// </summary>
        public bool ThrowsException { get; set; } = true;

        /// <summary>
        /// The path is rebuilt from environment.UserDirectory every time it is used, not cached.
        /// </summary>
        private string FilePath => Path.Combine(environment.UserDirectory, FileName);

        public void Run()
        {
            try
            {
                // A Mode value that has no case here does nothing.
                switch (Mode)
                {
                    case CurrentMuitineDocumentsManagerMode.Initialize:
                        // Each stored entry goes to the user interface in file order. With no
                        // file, ReadList returns an empty list and nothing is raised.
                        foreach (var args in ReadList())
                            ExecuteRequest?.Invoke(args);
                        break;
                    case CurrentMuitineDocumentsManagerMode.Editing:
                        var list = ReadList();
                        // Stored entries are kept even if their documents are no longer open. Only
                        // arguments that no stored item matches under CompareTo are appended.
                        // Example: with A stored and A and B open, the file becomes A,B, and
                        // running again changes nothing. A null ActiveDocuments adds nothing here,
                        // because GetArgs treats null as empty.
                        foreach (var args in GetArgs(ActiveDocuments))
                            if (!list.Any(item => item.CompareTo(args) == 0))
                                list.Add(args);
                        WriteList(list);
                        break;
                    case CurrentMuitineDocumentsManagerMode.Update:
                    case CurrentMuitineDocumentsManagerMode.Close:
                        // The stored list is replaced, not merged, so documents closed since the
                        // last write drop out. Example: with A,B stored and only B and C open, the
                        // file becomes B,C.
                        WriteList(GetArgs(ActiveDocuments ?? RequestActiveDocuments()).ToList());
                        break;
                    case CurrentMuitineDocumentsManagerMode.AttachCurrentBd:
                        var current = ReadList();
                        // The active document is wrapped in an array so that a null one goes
                        // through GetArgs, which filters it out. In that case the file is written
                        // back unchanged.
                        foreach (var args in GetArgs(new[] { ActiveMuitineDocument }))
                            if (!current.Any(item => item.CompareTo(args) == 0))
                                current.Add(args);
                        WriteList(current);
                        break;
                    case CurrentMuitineDocumentsManagerMode.CloseAndClear:
                    case CurrentMuitineDocumentsManagerMode.CloseColdAll:
                        // Both clearing modes remove the file, so the next Initialize opens
                        // nothing.
                        if (File.Exists(FilePath))
                            File.Delete(FilePath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the exception and keeps its stack trace. Otherwise the
                // failure is only logged, with the mode, and the logger may be null.
                if (ThrowsException)
                    throw;
                logger?.LogError(ex, "Current documents run {Mode} failed", Mode);
            }
        }

        private IEnumerable<MuitineDocumentHead> RequestActiveDocuments()
        {
            var args = new CurrentDocumentsEventArgs();
            ActiveDocumentsRequest?.Invoke(args);
            // If no handler is attached, or the handler leaves Documents null, the result is
            // empty, and Update or Close then writes an empty list.
            return args.Documents ?? Enumerable.Empty<MuitineDocumentHead>();
        }

        /// <summary>
        /// The arguments that open the documents again: kind, location, identity and subtype.
        /// </summary>
        private static IEnumerable<MuitineDocumentEditArgs> GetArgs(IEnumerable<MuitineDocumentHead> documents)
        {
            // Documents without EditArgs or an IdentityString are dropped. A null list or a null
            // item is treated as empty. Mode is always set to Default, never to the document's own
            // editing mode.
            return (documents ?? Enumerable.Empty<MuitineDocumentHead>())
                .Where(document => document?.EditArgs != null && document.IdentityString != null)
                .Select(document => new MuitineDocumentEditArgs
                {
                    DocumentKind = document.DocumentKind,
                    DocumentLocation = document.EditArgs.DocumentLocation,
                    Identity = document.IdentityString,
                    BdkType = document.EditArgs.BdkType,
                    Mode = DocumentEngineMode.Default
                });
        }

        private List<MuitineDocumentEditArgs> ReadList()
        {
            var result = new List<MuitineDocumentEditArgs>();
            // A missing file gives an empty list, not an error.
            if (!File.Exists(FilePath))
                return result;
            // A file that cannot be parsed throws here, and Run then rethrows or logs the error
            // according to ThrowsException.
            foreach (var element in XDocument.Load(FilePath).Root.Elements("Document"))
            {
                // An entry whose Kind or Location does not parse as an enum value is skipped, and
                // the other entries are still read. Identity and Type come back null when their
                // attribute is missing.
                if (!Enum.TryParse((string)element.Attribute("Kind"), out MuitineDocumentType kind)
                    || !Enum.TryParse((string)element.Attribute("Location"), out MuitineDocumentLocation location))
                    continue;
                result.Add(new MuitineDocumentEditArgs
                {
                    DocumentKind = kind,
                    DocumentLocation = location,
                    Identity = (string)element.Attribute("Identity"),
                    BdkType = (string)element.Attribute("Type"),
                    Mode = DocumentEngineMode.Default
                });
            }
            return result;
        }

        private void WriteList(List<MuitineDocumentEditArgs> list)
        {
            // Kind and Location are written with ToString, which is the form Enum.TryParse reads
            // back in ReadList. A null Identity or BdkType is written as an empty attribute.
            var root = new XElement("CurrentDocuments",
                list.Select(args => new XElement("Document",
                    new XAttribute("Kind", args.DocumentKind.ToString()),
                    new XAttribute("Location", args.DocumentLocation.ToString()),
                    new XAttribute("Identity", args.Identity?.ToString() ?? ""),
                    new XAttribute("Type", args.BdkType ?? ""))));
            // Creates the user directory if it is missing, because Save needs it to exist. An
            // existing directory is left as it is.
            Directory.CreateDirectory(environment.UserDirectory);
            // Save replaces any earlier file completely.
            new XDocument(root).Save(FilePath);
        }
    }
}
