using System;
using System.Collections.Generic;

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
            savedFiles.Clear();
            // The PPM file layout is not in the repository (see PPMExporter and PPMExchangeEngine).
            throw new NotSupportedException($"PPM export of {nameof(BDDocument)}: the PPM file format is not part of this program's sources.");
        }
    }
}
