/*
 * One authorisation entry in a list, holding a type reference, a reference number and a holder, on
 * top of the inherited sequenceNumber. The declaration and each goods item hold their own lists of
 * these, so their entries are never shared.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AuthorisationGroup : HxDocumentListItem
    {
        public AuthorisationGroup()
        {
            CreateItems();
        }

        public AuthorisationGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            type = new DocumentReferenceItem<string>(null, "kodas", this, nameof(type));
            referenceNumber = new DocumentItem<string>(this, nameof(referenceNumber));
            holderOfAuthorisation = new DocumentItem<string>(this, nameof(holderOfAuthorisation));
        }

        public DocumentReferenceItem<string> type { get; private set; }

        public DocumentItem<string> referenceNumber { get; private set; }

        public DocumentItem<string> holderOfAuthorisation { get; private set; }

        /// <summary>
        /// Reads type.Value directly and adds no lookup of its own.
        /// </summary>
        public string TypeText => type.Value;
    }
}
