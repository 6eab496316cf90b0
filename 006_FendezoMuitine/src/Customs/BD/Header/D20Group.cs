/*
 * Holds D20K, a reference item built with pristsal and kodas, and the text items D20P and D20V;
 * FromCompany fills only D20P from a company.
 */
using Fendezo.Muitine.Basic.Classification.PristatymoSalygos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D20Group : BdDocumentGroup
    {
        public D20Group()
        {
            D20K = new DocumentReferenceItem<string>(typeof(pristsal), "kodas", this, nameof(D20K));
            D20P = new DocumentItem<string>(this, nameof(D20P));
            D20V = new DocumentItem<string>(this, nameof(D20V));
        }

        public D20Group(IDocument parent) : base(parent)
        {
            // Both constructors build the same three items; they do not chain.
            D20K = new DocumentReferenceItem<string>(typeof(pristsal), "kodas", this, nameof(D20K));
            D20P = new DocumentItem<string>(this, nameof(D20P));
            D20V = new DocumentItem<string>(this, nameof(D20V));
        }

        public DocumentReferenceItem<string> D20K { get; }

        public DocumentItem<string> D20P { get; }

        public DocumentItem<string> D20V { get; }

        /// <summary>
        /// Takes the place of delivery (the city) of the given company; the delivery terms code is kept.
        /// </summary>
        public void FromCompany(CompanyData company)
        {
            // D20V is left as it was too, and a null company or a null City throws
            // NullReferenceException before any item changes.
            D20P.Value = company.City.Value;
        }
    }
}
