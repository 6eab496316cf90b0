/*
 * Holds four string items, C26M1 to C26M4, owned by this group; the parameterless constructor
 * passes a null parent on to base.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C26Group : DocumentGroup
    {
        public C26Group() : this(null)
        {
        }

        public C26Group(IDocument parent) : base(parent)
        {
            // The names line up with the cmr_arc1 columns C26M1 to C26M4, and the item type string
            // matches the column type.
            C26M1 = new DocumentItem<string>(this, nameof(C26M1));
            C26M2 = new DocumentItem<string>(this, nameof(C26M2));
            C26M3 = new DocumentItem<string>(this, nameof(C26M3));
            C26M4 = new DocumentItem<string>(this, nameof(C26M4));
        }

        public DocumentItem<string> C26M1 { get; }

        public DocumentItem<string> C26M2 { get; }

        public DocumentItem<string> C26M3 { get; }

        public DocumentItem<string> C26M4 { get; }
    }
}
