/*
 * Extends the shared CompanyData group with one extra text item, A01S, which is created with this
 * group as its parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A01Group : CompanyData
    {
        public A01Group() : this(null)
        {
        }

        public A01Group(IDocument parent) : base(parent)
        {
            A01S = new DocumentItem<string>(this, nameof(A01S));
        }

        public DocumentItem<string> A01S { get; }
    }
}
