/*
 * Holds a single reference item, D27V, built with a null type and a null name; both constructors
 * create it the same way.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D27Group : BdDocumentGroup
    {
        public D27Group()
        {
            D27V = new DocumentReferenceItem<string>(null, null, this, nameof(D27V));
        }

        public D27Group(IDocument parent) : base(parent)
        {
            D27V = new DocumentReferenceItem<string>(null, null, this, nameof(D27V));
        }

        public DocumentReferenceItem<string> D27V { get; }
    }
}
