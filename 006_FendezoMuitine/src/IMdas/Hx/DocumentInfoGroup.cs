/*
 * One document reference entry, used for both previous and supporting documents. It holds a
 * doknumer type, a reference number, a validity date and a line item number, plus the inherited
 * sequenceNumber.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class DocumentInfoGroup : HxDocumentListItem
    {
        public DocumentInfoGroup()
        {
            CreateItems();
        }

        public DocumentInfoGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            type = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer), "kodas", this, nameof(type));
            referenceNumber = new DocumentItem<string>(this, nameof(referenceNumber));
            dateOfValidity = new DocumentItem<DateTime?>(this, nameof(dateOfValidity));
            // An int item separate from sequenceNumber, and the two are not tied together here.
            documentLineItemNumber = new DocumentItem<int>(this, nameof(documentLineItemNumber));
        }

        public DocumentReferenceItem<string> type { get; private set; }

        public DocumentItem<string> referenceNumber { get; private set; }

        public DocumentItem<DateTime?> dateOfValidity { get; private set; }

        public DocumentItem<int> documentLineItemNumber { get; private set; }

        public string TypeText => type.Value;

        /// <summary>
        /// Reads and writes referenceNumber.Value, so both names reach one stored value and a write
        /// through either is seen by the other.
        /// </summary>
        public string ReferencePlain
        {
            get { return referenceNumber.Value; }
            set { referenceNumber.Value = value; }
        }
    }
}
