/*
 * Has the same shape as E01Group: CompanyData plus one string item, E03S, owned by this group and
 * named through nameof.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E03Group : CompanyData
    {
        public E03Group() : this(null)
        {
        }

        public E03Group(IDocument parent) : base(parent)
        {
            E03S = new DocumentItem<string>(this, nameof(E03S));
        }

        public DocumentItem<string> E03S { get; }
    }
}
