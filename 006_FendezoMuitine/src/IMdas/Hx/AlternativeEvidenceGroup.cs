using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AlternativeEvidenceGroup : DocumentGroup
    {
        public AlternativeEvidenceGroup()
        {
        }

        public AlternativeEvidenceGroup(IDocument parent) : base(parent)
        {
        }
    }
}
