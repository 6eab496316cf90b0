/*
 * Extends CompanyData with one string item, E01S, created after the CompanyData constructor runs
 * and given this group as parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E01Group : CompanyData
    {
        public E01Group() : this(null)
        {
        }

        public E01Group(IDocument parent) : base(parent)
        {
            E01S = new DocumentItem<string>(this, nameof(E01S));
        }

        public DocumentItem<string> E01S { get; }
    }
}
