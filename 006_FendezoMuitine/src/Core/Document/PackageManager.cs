using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// The documents of one package (one document window): the one it was opened for and the
    /// ones added to it.
    /// </summary>
    public class PackageManager
    {
        private readonly MuitineDocumentEditArgs editArgs;
        private readonly List<dok_pak> documents = new List<dok_pak>();
        private bool isClosed;

        /// <summary>
        /// With prepareLater the document list is built by PrepareDocumentsListAsync; otherwise
        /// at once.
        /// </summary>
        public PackageManager(MuitineDocumentEditArgs editArgs, bool prepareLater = false)
        {
            this.editArgs = editArgs;
            if (!prepareLater)
                PrepareDocumentsList();
        }

        public List<dok_pak> Documents => documents;

        public bool IsPrepared { get; private set; }

        public bool HasAdditionalDocuments => documents.Count > 1;

        public Task PrepareDocumentsListAsync()
        {
            return Task.Run(() => PrepareDocumentsList());
        }

        private void PrepareDocumentsList()
        {
            lock (documents)
            {
                if (IsPrepared)
                    return;
                documents.Add(new dok_pak(editArgs));
                IsPrepared = true;
            }
        }

        /// <summary>
        /// Adds a document to the package; with prepareData it is loaded at once.
        /// </summary>
        public dok_pak AddDocument(MuitineDocumentEditArgs args, bool prepareData)
        {
            var result = new dok_pak(args);
            lock (documents)
                documents.Add(result);
            if (prepareData)
                result.PrepareData(null);
            return result;
        }

        public void RemoveDocument(dok_pak document)
        {
            if (document == null)
                return;
            lock (documents)
                documents.Remove(document);
            document.Dispose();
        }

        /// <summary>
        /// Removes the documents opened with arguments equal (CompareTo) to the given ones.
        /// </summary>
        public void RemoveDocuments(IEnumerable<MuitineDocumentEditArgs> argsList)
        {
            var toRemove = documents.Where(item => argsList.Any(args => args != null && args.CompareTo(item.EditArgs) == 0)).ToList();
            foreach (var item in toRemove)
                RemoveDocument(item);
        }

        /// <summary>
        /// Saves every loaded document that may be saved into its archive.
        /// </summary>
        public void ToArchive()
        {
            foreach (var item in documents.ToList())
            {
                var document = item.DataSource;
                if (document != null && document.CanSaveDirect)
                    Task.Run(() => document.ToArchiveAsync()).Wait();
            }
        }

        /// <summary>
        /// On close of the package: documents the user closed go to the archive, then all are
        /// released.
        /// </summary>
        public void CloseAction()
        {
            if (isClosed)
                return;
            isClosed = true;
            foreach (var item in documents.ToList())
            {
                var document = item.DataSource;
                if (item.MustMoveToArchive && document.CanSaveDirect)
                    Task.Run(() => document.ToArchiveAsync()).Wait();
                item.Dispose();
            }
        }
    }
}
