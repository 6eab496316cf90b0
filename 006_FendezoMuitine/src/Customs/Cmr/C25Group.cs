/*
 * Holds four string items, C25R1 to C25R4, created in order with this group as parent and exposed
 * through get-only properties.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C25Group : DocumentGroup
    {
        public C25Group() : this(null)
        {
        }

        public C25Group(IDocument parent) : base(parent)
        {
            // Each name comes from nameof, so renaming a property also renames its item and it
            // stops matching the cmr_arc1 columns C25R1 to C25R4.
            C25R1 = new DocumentItem<string>(this, nameof(C25R1));
            C25R2 = new DocumentItem<string>(this, nameof(C25R2));
            C25R3 = new DocumentItem<string>(this, nameof(C25R3));
            C25R4 = new DocumentItem<string>(this, nameof(C25R4));
        }

        public DocumentItem<string> C25R1 { get; }

        public DocumentItem<string> C25R2 { get; }

        public DocumentItem<string> C25R3 { get; }

        public DocumentItem<string> C25R4 { get; }
    }
}
