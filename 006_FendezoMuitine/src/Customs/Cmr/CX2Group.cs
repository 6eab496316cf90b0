/*
 * Holds three string items, CX2S1 to CX2S3, owned by this group and named after their properties
 * through nameof.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX2Group : DocumentGroup
    {
        public CX2Group() : this(null)
        {
        }

        public CX2Group(IDocument parent) : base(parent)
        {
            // These names equal the cmr_arc1 columns CX2S1 to CX2S3.
            CX2S1 = new DocumentItem<string>(this, nameof(CX2S1));
            CX2S2 = new DocumentItem<string>(this, nameof(CX2S2));
            CX2S3 = new DocumentItem<string>(this, nameof(CX2S3));
        }

        public DocumentItem<string> CX2S1 { get; }

        public DocumentItem<string> CX2S2 { get; }

        public DocumentItem<string> CX2S3 { get; }
    }
}
