/*
 * A goods sub-group of string, number and reference fields; two reference items check codes
 * against the pakuot classifier by its kodas key. Both constructors build the same fields, so any
 * new field must be added in both.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D311Group : BdGoodGroup
    {
        /// <summary>
        /// Without a parent the group stands alone; the constructor below attaches it to a parent
        /// document.
        /// </summary>
        public D311Group()
        {
            D311KN = new DocumentItem<string>(this, nameof(D311KN));
            // D311R and D311R2 refer to the same classifier, so both take codes from one list.
            D311R = new DocumentReferenceItem<string>(typeof(Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(D311R));
            D311R2 = new DocumentReferenceItem<string>(typeof(Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(D311R2));
            D311RA = new DocumentItem<string>(this, nameof(D311RA));
            D311VS = new DocumentItem<int>(this, nameof(D311VS));
            D311VS2 = new DocumentItem<int>(this, nameof(D311VS2));
            D311VT = new DocumentItem<string>(this, nameof(D311VT));
        }

        public D311Group(IDocument parent) : base(parent)
        {
            D311KN = new DocumentItem<string>(this, nameof(D311KN));
            D311R = new DocumentReferenceItem<string>(typeof(Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(D311R));
            D311R2 = new DocumentReferenceItem<string>(typeof(Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(D311R2));
            D311RA = new DocumentItem<string>(this, nameof(D311RA));
            D311VS = new DocumentItem<int>(this, nameof(D311VS));
            D311VS2 = new DocumentItem<int>(this, nameof(D311VS2));
            D311VT = new DocumentItem<string>(this, nameof(D311VT));
        }

        public DocumentItem<string> D311KN { get; }

        public DocumentReferenceItem<string> D311R { get; }

        public DocumentReferenceItem<string> D311R2 { get; }

        public DocumentItem<string> D311RA { get; }

        public DocumentItem<int> D311VS { get; }

        public DocumentItem<int> D311VS2 { get; }

        public DocumentItem<string> D311VT { get; }
    }
}
