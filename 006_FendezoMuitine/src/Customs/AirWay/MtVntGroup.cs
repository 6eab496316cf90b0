/*
 * Holds a single string document item, MtVnt, named after its property through nameof and owned by
 * this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class MtVntGroup : DocumentGroup
    {
        public MtVntGroup() : this(null)
        {
        }

        public MtVntGroup(IDocument parent) : base(parent)
        {
            MtVnt = new DocumentItem<string>(this, nameof(MtVnt));
        }

        public DocumentItem<string> MtVnt { get; }
    }
}
