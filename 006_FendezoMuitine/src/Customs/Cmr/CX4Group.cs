/*
 * Holds twelve string items in three runs, CX4D1 to CX4D3, the pair CX4PAP and CX4PAP1, and CX4_1
 * to CX4_7, all created in the constructor with this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX4Group : DocumentGroup
    {
        public CX4Group() : this(null)
        {
        }

        public CX4Group(IDocument parent) : base(parent)
        {
            // Every item here is a string, and each name taken from nameof equals a cmr_arc1
            // string column in the same order.
            CX4D1 = new DocumentItem<string>(this, nameof(CX4D1));
            CX4D2 = new DocumentItem<string>(this, nameof(CX4D2));
            CX4D3 = new DocumentItem<string>(this, nameof(CX4D3));
            // CX4PAP and CX4PAP1 are two distinct items, and nameof gives them the two distinct
            // names.
            CX4PAP = new DocumentItem<string>(this, nameof(CX4PAP));
            CX4PAP1 = new DocumentItem<string>(this, nameof(CX4PAP1));
            // CX4_1 to CX4_7 run without a gap; an eighth would need a new item here and a new
            // property in cmr_arc1 for the names to stay matched.
            CX4_1 = new DocumentItem<string>(this, nameof(CX4_1));
            CX4_2 = new DocumentItem<string>(this, nameof(CX4_2));
            CX4_3 = new DocumentItem<string>(this, nameof(CX4_3));
            CX4_4 = new DocumentItem<string>(this, nameof(CX4_4));
            CX4_5 = new DocumentItem<string>(this, nameof(CX4_5));
            CX4_6 = new DocumentItem<string>(this, nameof(CX4_6));
            CX4_7 = new DocumentItem<string>(this, nameof(CX4_7));
        }

        public DocumentItem<string> CX4D1 { get; }

        public DocumentItem<string> CX4D2 { get; }

        public DocumentItem<string> CX4D3 { get; }

        public DocumentItem<string> CX4PAP { get; }

        public DocumentItem<string> CX4PAP1 { get; }

        public DocumentItem<string> CX4_1 { get; }

        public DocumentItem<string> CX4_2 { get; }

        public DocumentItem<string> CX4_3 { get; }

        public DocumentItem<string> CX4_4 { get; }

        public DocumentItem<string> CX4_5 { get; }

        public DocumentItem<string> CX4_6 { get; }

        public DocumentItem<string> CX4_7 { get; }
    }
}
