/*
 * A goods sub-group with two reference items: D34A checked against salys and D34B against apskrit,
 * both by kodas.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.Classification.Salys;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D34Group : BdGoodGroup
    {
        public D34Group()
        {
            D34A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D34A));
            D34B = new DocumentReferenceItem<string>(typeof(Basic.Classification.apskritys.apskrit), "kodas", this, nameof(D34B));
        }

        public D34Group(IDocument parent) : base(parent)
        {
            D34A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D34A));
            D34B = new DocumentReferenceItem<string>(typeof(Basic.Classification.apskritys.apskrit), "kodas", this, nameof(D34B));
        }

        public DocumentReferenceItem<string> D34A { get; }

        public DocumentReferenceItem<string> D34B { get; }
    }
}
