using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// The root of a document: its parts, the item the user is on and whether it may be saved.
    /// </summary>
    public abstract class MuitineDocument : DocumentGroup
    {
        private bool isValidationMode;

        /// <summary>
        /// Raised when a logic check of the document ended.
        /// </summary>
        public event Action<MuitineDocument> LogicValidateFinished;

        public override MuitineDocument Document => this;

        [NotMapped]
        public override bool IsValidationMode
        {
            get { return isValidationMode; }
            set { isValidationMode = value; }
        }

        public override MuitineDocumentType DocumentKind => documentKind;

        private MuitineDocumentType documentKind;

        protected void SetDocumentKind(MuitineDocumentType kind)
        {
            documentKind = kind;
        }

        /// <summary>
        /// The top parts of the document (header, goods, ...).
        /// </summary>
        public List<DocumentGroup> Parts { get; } = new List<DocumentGroup>();

        [NotMapped]
        public virtual bool CanSave { get; set; } = true;

        /// <summary>
        /// The item that has the focus, or null.
        /// </summary>
        public IDocumentItem ActiveDocumentItem { get; set; }

        /// <summary>
        /// The item that had the focus before.
        /// </summary>
        public IDocumentItem LastActiveDocumentItem { get; set; }

        /// <summary>
        /// Tells the forms that a logic check of the document ended.
        /// </summary>
        public void NotifyLogicValidationFinished()
        {
            LogicValidateFinished?.Invoke(this);
        }

        protected void ClearLogicValidateFinished()
        {
            LogicValidateFinished = null;
        }

        /// <summary>
        /// Font of the document's forms.
        /// </summary>
        public virtual Font GetDocumentDefaultFont()
        {
            return SystemFonts.DefaultFont;
        }

        public override IEnumerable<IDocument> GetChildren()
        {
            var result = new List<IDocument>(base.GetChildren());
            foreach (var part in Parts)
                if (!result.Contains(part))
                    result.Add(part);
            return result;
        }
    }
}
