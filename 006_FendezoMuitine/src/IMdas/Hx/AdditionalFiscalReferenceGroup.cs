/*
 * One entry of a fiscal reference list, holding a role reference and a VAT identification number.
 * The HxDocumentListItem base constructor runs first and adds sequenceNumber, and then CreateItems
 * adds these two.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AdditionalFiscalReferenceGroup : HxDocumentListItem
    {
        public AdditionalFiscalReferenceGroup()
        {
            CreateItems();
        }

        public AdditionalFiscalReferenceGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // Passes null where other reference items pass a classification type.
            role = new DocumentReferenceItem<string>(null, "kodas", this, nameof(role));
            vatIdentificationNumber = new DocumentItem<string>(this, nameof(vatIdentificationNumber));
        }

        public DocumentReferenceItem<string> role { get; private set; }

        public DocumentItem<string> vatIdentificationNumber { get; private set; }
    }
}
