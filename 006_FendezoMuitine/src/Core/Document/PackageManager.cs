using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;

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

        /// <summary>
        /// The package its documents are kept under (dok_pak.Rinkinys): read with the document it
        /// was opened for, or given when a package of more than one document is first saved.
        /// </summary>
        public string PackageId { get; private set; }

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
                // A document opened from the archive comes with the other documents of its package
                // (a kind counts as the class that opens it: BD and Bd are one).
                if (editArgs.Identity != null && (editArgs.Mode == DocumentEngineMode.Edit || editArgs.Mode == DocumentEngineMode.Read))
                {
                    Func<dok_pak, MuitineDocumentType> kindOf = row => (MuitineDocumentType)Enum.Parse(typeof(MuitineDocumentType), row.DokTip);
                    var identity = editArgs.Identity.ToString();
                    var clrType = editArgs.DocumentKind.GetClrType();
                    PackageId = OrmEntityRowCore.CreateList<dok_pak>(MuitineApplication.Environment, new Expression().Eq(nameof(dok_pak.DokId), identity))
                        .FirstOrDefault(row => kindOf(row).GetClrType() == clrType)?.Rinkinys;
                    if (PackageId != null)
                        foreach (var row in OrmEntityRowCore.CreateList<dok_pak>(MuitineApplication.Environment, new Expression().Eq(nameof(dok_pak.Rinkinys), PackageId).Order(nameof(dok_pak.Id))))
                            if (row.DokId != identity || kindOf(row).GetClrType() != clrType)
                                documents.Add(new dok_pak(new MuitineDocumentEditArgs { DocumentKind = kindOf(row), Identity = row.DokId, Mode = editArgs.Mode, DocumentLocation = editArgs.DocumentLocation }));
                }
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
            SavePackage();
        }

        /// <summary>
        /// Keeps which archived documents the package holds (dok_pak), when it holds more than one.
        /// </summary>
        private void SavePackage()
        {
            var environment = MuitineApplication.Environment;
            var rows = PackageId == null ? new OrmEntity<dok_pak>() : OrmEntityRowCore.CreateList<dok_pak>(environment, new Expression().Eq(nameof(dok_pak.Rinkinys), PackageId));
            rows.Clear();
            var archived = documents.Where(item => item.DataSource != null && !item.DataSource.IsNew && item.DataSource.IdentityString != null).ToList();
            if (archived.Count > 1)
            {
                PackageId = PackageId ?? Guid.NewGuid().ToString("N");
                foreach (var item in archived)
                    rows.Add(new dok_pak { EnvironmentCore = environment, Rinkinys = PackageId, DokTip = item.EditArgs.DocumentKind.ToString(), DokId = item.DataSource.IdentityString });
            }
            rows.Save();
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
            }
            SavePackage();
            foreach (var item in documents.ToList())
                item.Dispose();
        }
    }
}
