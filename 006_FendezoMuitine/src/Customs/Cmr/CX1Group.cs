/*
 * Holds two string items, CX1V1 and CX1V2, created with this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX1Group : DocumentGroup
    {
        public CX1Group() : this(null)
        {
        }

        public CX1Group(IDocument parent) : base(parent)
        {
            // The properties are get-only, so these item objects stay the same for the group's
            // lifetime.
            CX1V1 = new DocumentItem<string>(this, nameof(CX1V1));
            CX1V2 = new DocumentItem<string>(this, nameof(CX1V2));
        }

        public DocumentItem<string> CX1V1 { get; }

        public DocumentItem<string> CX1V2 { get; }
    }
}
