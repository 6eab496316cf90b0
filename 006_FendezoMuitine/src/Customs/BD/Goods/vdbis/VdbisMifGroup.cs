/*
 * Gathers a goods entry's V fields: nine single items, text or decimal, and ten sub-groups from
 * V11Group to V22Group. Numbers with no group, such as V12, V18, V23 and V24, are single decimal
 * items here instead. The parameterless constructor passes a null parent through the same setup,
 * so both paths build identical contents.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class VdbisMifGroup : BdGoodGroup
    {
        public VdbisMifGroup() : this(null)
        {
        }

        public VdbisMifGroup(IDocument parent) : base(parent)
        {
            GoodSeries = new DocumentItem<string>(this, nameof(GoodSeries));
            V11AV = new DocumentItem<decimal>(this, nameof(V11AV));
            V12_L = new DocumentItem<decimal>(this, nameof(V12_L));
            V17IKI = new DocumentItem<string>(this, nameof(V17IKI));
            V18_L = new DocumentItem<decimal>(this, nameof(V18_L));
            V19IKI = new DocumentItem<string>(this, nameof(V19IKI));
            V21KIT = new DocumentItem<string>(this, nameof(V21KIT));
            V23_L = new DocumentItem<decimal>(this, nameof(V23_L));
            V24_L = new DocumentItem<decimal>(this, nameof(V24_L));
            // Each sub-group is created with this group as its parent, and it creates its own
            // items with the sub-group as their owner.
            V11 = new V11Group(this);
            V13 = new V13Group(this);
            V14 = new V14Group(this);
            V15 = new V15Group(this);
            V16 = new V16Group(this);
            V17 = new V17Group(this);
            V19 = new V19Group(this);
            V20 = new V20Group(this);
            V21 = new V21Group(this);
            V22 = new V22Group(this);
        }

        public DocumentItem<string> GoodSeries { get; }

        public DocumentItem<decimal> V11AV { get; }

        public DocumentItem<decimal> V12_L { get; }

        public DocumentItem<string> V17IKI { get; }

        public DocumentItem<decimal> V18_L { get; }

        public DocumentItem<string> V19IKI { get; }

        public DocumentItem<string> V21KIT { get; }

        public DocumentItem<decimal> V23_L { get; }

        public DocumentItem<decimal> V24_L { get; }

        public V11Group V11 { get; }

        public V13Group V13 { get; }

        public V14Group V14 { get; }

        public V15Group V15 { get; }

        public V16Group V16 { get; }

        public V17Group V17 { get; }

        public V19Group V19 { get; }

        public V20Group V20 { get; }

        public V21Group V21 { get; }

        public V22Group V22 { get; }
    }
}
