/*
 * Holds one reference item, D53K, tied to the postai classifier by its kodas column. Both
 * constructors build it the same way; only the second one passes a parent to the base.
 */
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D53Group : BdDocumentGroup
    {
        public D53Group()
        {
            D53K = new DocumentReferenceItem<string>(typeof(postai), "kodas", this, nameof(D53K));
        }

        public D53Group(IDocument parent) : base(parent)
        {
            D53K = new DocumentReferenceItem<string>(typeof(postai), "kodas", this, nameof(D53K));
        }

        public DocumentReferenceItem<string> D53K { get; }
    }
}
