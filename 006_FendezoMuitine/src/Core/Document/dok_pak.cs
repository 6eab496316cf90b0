using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// One document of a package: the arguments it is opened with and the document itself. As a
    /// row of table dok_pak it keeps that the document (DokTip, DokId) belongs to the package
    /// Rinkinys.
    /// </summary>
    public class dok_pak : OrmEntityRow, IDisposable
    {
        private MuitineDocumentHead dataSource;

        public dok_pak()
        {
        }

        /// <summary>
        /// A new document given by its source alone is of its source's kind, one given by its PMF
        /// file alone of its file's kind.
        /// </summary>
        public dok_pak(MuitineDocumentEditArgs editArgs)
        {
            if (editArgs.DocumentKind == MuitineDocumentType.Undefined && editArgs.Source != null)
                editArgs.DocumentKind = editArgs.Source.DocumentKind;
            else if (editArgs.DocumentKind == MuitineDocumentType.Undefined && editArgs.PmfFile != null)
                editArgs.DocumentKind = (MuitineDocumentType)Enum.Parse(typeof(MuitineDocumentType), (string)BdPPMFormat.ReadFile(editArgs.PmfFile)["Kind"]);
            EditArgs = editArgs;
            dataSource = editArgs.DataSource ?? MuitineDocumentHead.GetEmptyDocumentByType(editArgs.DocumentKind);
        }

        public MuitineDocumentEditArgs EditArgs { get; }

        /// <summary>
        /// The kind the package manager keeps the document as (registered with its class).
        /// </summary>
        public MuitineDocumentType Type => MuitineDocumentTypeExtension.ClrTypePackageTypeMap.TryGetValue(dataSource.GetType(), out var type) ? type : EditArgs.DocumentKind;

        public MuitineDocumentHead DataSource => dataSource;

        public int Id { get; set; }

        public string Rinkinys { get; set; }

        public string DokTip { get; set; }

        public string DokId { get; set; }

        /// <summary>
        /// The user closed the document's window.
        /// </summary>
        [NotMapped]
        public bool IsDocumentClosed { get; set; }

        /// <summary>
        /// The document closes because the main window closes.
        /// </summary>
        [NotMapped]
        public bool IsMdiFormClosing { get; set; }

        /// <summary>
        /// Keep the document out of the archive on close.
        /// </summary>
        [NotMapped]
        public bool NotMoveToArchive { get; set; }

        /// <summary>
        /// Loads the document; documentCreated gets it, with its arguments (its kind), before loading
        /// starts, so requests raised while loading reach the forms. False when the document could
        /// not be opened.
        /// </summary>
        public bool PrepareData(Action<MuitineDocumentHead> documentCreated)
        {
            dataSource.EditArgs = EditArgs;
            documentCreated?.Invoke(dataSource);
            return dataSource.PrepareData(EditArgs);
        }

        /// <summary>
        /// On close: a document the user closed goes to the archive unless it is kept out of it
        /// or the whole program is closing.
        /// </summary>
        public bool MustMoveToArchive => IsDocumentClosed && !IsMdiFormClosing && !NotMoveToArchive && dataSource != null && dataSource.IsLoaded;

        public override void Dispose()
        {
            base.Dispose();
            dataSource?.ClearSubscribers();
        }
    }
}
