/*
 * Holds three string items, CX6S1 to CX6S3, owned by this group; a group made without arguments
 * passes a null parent to base.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX6Group : DocumentGroup
    {
        public CX6Group() : this(null)
        {
        }

        public CX6Group(IDocument parent) : base(parent)
        {
            // These names equal the cmr_arc1 columns CX6S1 to CX6S3.
            CX6S1 = new DocumentItem<string>(this, nameof(CX6S1));
            CX6S2 = new DocumentItem<string>(this, nameof(CX6S2));
            CX6S3 = new DocumentItem<string>(this, nameof(CX6S3));
        }

        public DocumentItem<string> CX6S1 { get; }

        public DocumentItem<string> CX6S2 { get; }

        public DocumentItem<string> CX6S3 { get; }
    }
}
