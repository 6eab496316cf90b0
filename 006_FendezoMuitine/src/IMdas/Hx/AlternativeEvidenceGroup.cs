/*
 * One list entry of alternative evidence, holding a type referenced from the doknumer
 * classification, a reference number and a description. Each is owned by the entry under its
 * property name.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AlternativeEvidenceGroup : HxDocumentListItem
    {
        public AlternativeEvidenceGroup()
        {
            CreateItems();
        }

        public AlternativeEvidenceGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            type = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer), "kodas", this, nameof(type));
            referenceNumber = new DocumentItem<string>(this, nameof(referenceNumber));
            description = new DocumentItem<string>(this, nameof(description));
        }

        public DocumentReferenceItem<string> type { get; private set; }

        public DocumentItem<string> referenceNumber { get; private set; }

        public DocumentItem<string> description { get; private set; }

        /// <summary>
        /// Reads type.Value directly and adds no lookup or formatting of its own.
        /// </summary>
        public string TypeDescription => type.Value;
    }
}
