/*
 * A goods sub-group with two text fields, three reference items checked against the proced1
 * classifier by kodas, and a summary text. A settable TaxesTableMode is not created by the group.
 * Both constructors build the same fields.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D37Group : BdGoodGroup
    {
        public D37Group()
        {
            D3711 = new DocumentItem<string>(this, nameof(D3711));
            D3712 = new DocumentItem<string>(this, nameof(D3712));
            // D372, D3722 and D3723 share one classifier, so all three take codes from the same
            // list.
            D372 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D372));
            D372Summary = new DocumentItem<string>(this, nameof(D372Summary));
            D3722 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D3722));
            D3723 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D3723));
        }

        public D37Group(IDocument parent) : base(parent)
        {
            D3711 = new DocumentItem<string>(this, nameof(D3711));
            D3712 = new DocumentItem<string>(this, nameof(D3712));
            D372 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D372));
            D372Summary = new DocumentItem<string>(this, nameof(D372Summary));
            D3722 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D3722));
            D3723 = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(D3723));
        }

        public DocumentItem<string> D3711 { get; }

        public DocumentItem<string> D3712 { get; }

        public DocumentReferenceItem<string> D372 { get; }

        public DocumentItem<string> D372Summary { get; }

        public DocumentReferenceItem<string> D3722 { get; }

        public DocumentReferenceItem<string> D3723 { get; }

        /// <summary>
        /// Neither constructor sets this, so it is null until a caller assigns it.
        /// </summary>
        public TaxesTable TaxesTableMode { get; set; }
    }
}
