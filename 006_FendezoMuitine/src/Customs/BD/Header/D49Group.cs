/*
 * Holds three reference items: D49K built with sandel and kodas, D49S built with salys and kodas,
 * and D49T with a null type and name. Both constructors create the same three, the parameterless
 * one without a parent.
 */
using Fendezo.Muitine.Basic.Classification.MuitinesSandeliai;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D49Group : BdDocumentGroup
    {
        public D49Group()
        {
            D49K = new DocumentReferenceItem<string>(typeof(sandel), "kodas", this, nameof(D49K));
            D49S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D49S));
            D49T = new DocumentReferenceItem<string>(null, null, this, nameof(D49T));
        }

        public D49Group(IDocument parent) : base(parent)
        {
            D49K = new DocumentReferenceItem<string>(typeof(sandel), "kodas", this, nameof(D49K));
            D49S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D49S));
            // D49T is the only one of the three not tied to a type, like D27V and D011.
            D49T = new DocumentReferenceItem<string>(null, null, this, nameof(D49T));
        }

        public DocumentReferenceItem<string> D49K { get; }

        public DocumentReferenceItem<string> D49S { get; }

        public DocumentReferenceItem<string> D49T { get; }
    }
}
