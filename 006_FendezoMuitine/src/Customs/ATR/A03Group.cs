/*
 * Same shape as A01Group: CompanyData plus one text item, A03S, created with this group as its
 * parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A03Group : CompanyData
    {
        public A03Group() : this(null)
        {
        }

        public A03Group(IDocument parent) : base(parent)
        {
            A03S = new DocumentItem<string>(this, nameof(A03S));
        }

        public DocumentItem<string> A03S { get; }
    }
}
