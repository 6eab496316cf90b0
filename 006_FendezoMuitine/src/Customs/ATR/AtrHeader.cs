/*
 * Builds the A.TR header: four direct items and seven child groups, all created in the constructor
 * with this header as parent, so the whole tree exists as soon as the header does.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrHeader : DocumentGroup
    {
        public AtrHeader() : this(null)
        {
        }

        public AtrHeader(IDocument parent) : base(parent)
        {
            A05S = new DocumentItem<string>(this, nameof(A05S));
            A06S = new DocumentItem<string>(this, nameof(A06S));
            // An int item, the same type as the ATR_ID identity key of atr_arc1; A05S, A06S and
            // Atr_nr are text.
            Atr_id = new DocumentItem<int>(this, nameof(Atr_id));
            Atr_nr = new DocumentItem<string>(this, nameof(Atr_nr));
            // A01 and A03 are CompanyData-based groups here, while atr_arc1 stores A01 and A03 as
            // single text columns.
            A01 = new A01Group(this);
            A02 = new A02Group(this);
            A03 = new A03Group(this);
            A07 = new A07Group(this);
            A08 = new A08Group(this);
            A12 = new A12Group(this);
            A13 = new A13Group(this);
        }

        public DocumentItem<string> A05S { get; }

        public DocumentItem<string> A06S { get; }

        public DocumentItem<int> Atr_id { get; }

        public DocumentItem<string> Atr_nr { get; }

        public A01Group A01 { get; }

        public A02Group A02 { get; }

        public A03Group A03 { get; }

        public A07Group A07 { get; }

        public A08Group A08 { get; }

        public A12Group A12 { get; }

        public A13Group A13 { get; }
    }
}
