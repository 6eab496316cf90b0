/*
 * Holds one string item, C05P_D, owned by this group, while cmr_arc1 has eight numbered columns,
 * C05P_D1 to C05P_D8, and none named C05P_D.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrAddDocument : DocumentGroup
    {
        public CmrAddDocument() : this(null)
        {
        }

        public CmrAddDocument(IDocument parent) : base(parent)
        {
            C05P_D = new DocumentItem<string>(this, nameof(C05P_D));
        }

        public DocumentItem<string> C05P_D { get; }
    }
}
