/*
 * Holds D16K, a reference item built with the type salys and the name kodas, and the text item
 * D16P; both constructors create the same pair with this group as owner.
 */
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D16Group : BdDocumentGroup
    {
        public D16Group()
        {
            D16K = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D16K));
            D16P = new DocumentItem<string>(this, nameof(D16P));
        }

        public D16Group(IDocument parent) : base(parent)
        {
            // The constructors do not chain, so an item added to one must be added to the other.
            D16K = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D16K));
            D16P = new DocumentItem<string>(this, nameof(D16P));
        }

        public DocumentReferenceItem<string> D16K { get; }

        public DocumentItem<string> D16P { get; }
    }
}
