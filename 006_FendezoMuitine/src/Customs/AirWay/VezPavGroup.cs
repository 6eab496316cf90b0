/*
 * Groups two string document items, VezPav1 and VezPav2, owned by this group; the archive row
 * air_arc1 has columns with the same names.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class VezPavGroup : DocumentGroup
    {
        public VezPavGroup() : this(null)
        {
        }

        public VezPavGroup(IDocument parent) : base(parent)
        {
            VezPav1 = new DocumentItem<string>(this, nameof(VezPav1));
            VezPav2 = new DocumentItem<string>(this, nameof(VezPav2));
        }

        public DocumentItem<string> VezPav1 { get; }

        public DocumentItem<string> VezPav2 { get; }
    }
}
