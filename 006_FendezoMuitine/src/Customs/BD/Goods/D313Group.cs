/*
 * A goods sub-group holding a decimal amount, text fields, a unit reference checked against
 * matvien by kodas, and a collection of DocumentM entries. Both constructors build the same
 * fields, so a field added to one must be added to the other.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.Classification.MatavimoVienetai;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D313Group : BdGoodGroup
    {
        public D313Group()
        {
            D313K = new DocumentItem<decimal>(this, nameof(D313K));
            D313VP = new DocumentItem<string>(this, nameof(D313VP));
            D313VKP = new DocumentItem<string>(this, nameof(D313VKP));
            D313MatVnt = new DocumentReferenceItem<string>(typeof(matvien), "kodas", this, nameof(D313MatVnt));
            D313VK = new DocumentItem<string>(this, nameof(D313VK));
            // The collection is created empty with the group, so callers can add to it without a
            // null check.
            DmEgzList = new DocumentCollection<DocumentM>(this, nameof(DmEgzList));
        }

        public D313Group(IDocument parent) : base(parent)
        {
            D313K = new DocumentItem<decimal>(this, nameof(D313K));
            D313VP = new DocumentItem<string>(this, nameof(D313VP));
            D313VKP = new DocumentItem<string>(this, nameof(D313VKP));
            D313MatVnt = new DocumentReferenceItem<string>(typeof(matvien), "kodas", this, nameof(D313MatVnt));
            D313VK = new DocumentItem<string>(this, nameof(D313VK));
            DmEgzList = new DocumentCollection<DocumentM>(this, nameof(DmEgzList));
        }

        public DocumentItem<decimal> D313K { get; }

        public DocumentItem<string> D313VP { get; }

        public DocumentItem<string> D313VKP { get; }

        public DocumentReferenceItem<string> D313MatVnt { get; }

        public DocumentItem<string> D313VK { get; }

        public DocumentCollection<DocumentM> DmEgzList { get; }
    }
}
