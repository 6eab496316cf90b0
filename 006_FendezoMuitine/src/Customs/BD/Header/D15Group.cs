/*
 * Holds D15A, a reference item built with the type salys and the name kodas, and the text item
 * D15P; both constructors create the same pair.
 */
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D15Group : BdDocumentGroup
    {
        public D15Group()
        {
            D15A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D15A));
            D15P = new DocumentItem<string>(this, nameof(D15P));
        }

        public D15Group(IDocument parent) : base(parent)
        {
            // As in the parameterless constructor; the two do not chain, so keep them in step.
            D15A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D15A));
            D15P = new DocumentItem<string>(this, nameof(D15P));
        }

        public DocumentReferenceItem<string> D15A { get; }

        public DocumentItem<string> D15P { get; }
    }
}
