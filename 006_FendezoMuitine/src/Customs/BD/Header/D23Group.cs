/*
 * Holds a decimal item D23 and an int item D23Lg; both constructors create the two with this group
 * as owner, the parameterless one without a parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D23Group : BdDocumentGroup
    {
        public D23Group()
        {
            D23 = new DocumentItem<decimal>(this, nameof(D23));
            D23Lg = new DocumentItem<int>(this, nameof(D23Lg));
        }

        public D23Group(IDocument parent) : base(parent)
        {
            D23 = new DocumentItem<decimal>(this, nameof(D23));
            D23Lg = new DocumentItem<int>(this, nameof(D23Lg));
        }

        public DocumentItem<decimal> D23 { get; }

        public DocumentItem<int> D23Lg { get; }
    }
}
