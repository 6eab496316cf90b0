/*
 * Holds D17A and D17P, shaped like D15Group's pair, plus RegionOfDestination, a reference item
 * built with the type apskrit and the name kodas. Both constructors create the same three items,
 * the parameterless one without a parent.
 */
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Basic.Classification.apskritys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D17Group : BdDocumentGroup
    {
        public D17Group()
        {
            D17A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D17A));
            D17P = new DocumentItem<string>(this, nameof(D17P));
            RegionOfDestination = new DocumentReferenceItem<string>(typeof(apskrit), "kodas", this, nameof(RegionOfDestination));
        }

        public D17Group(IDocument parent) : base(parent)
        {
            D17A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D17A));
            D17P = new DocumentItem<string>(this, nameof(D17P));
            // RegionOfDestination uses apskrit where D17A uses salys, so the two are tied to
            // different types even though both use kodas.
            RegionOfDestination = new DocumentReferenceItem<string>(typeof(apskrit), "kodas", this, nameof(RegionOfDestination));
        }

        public DocumentReferenceItem<string> D17A { get; }

        public DocumentItem<string> D17P { get; }

        public DocumentReferenceItem<string> RegionOfDestination { get; }
    }
}
