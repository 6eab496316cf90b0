/*
 * Holds one string document item, Viso, named by nameof and owned by this group, with an optional
 * parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class VisoGroup : DocumentGroup
    {
        public VisoGroup() : this(null)
        {
        }

        public VisoGroup(IDocument parent) : base(parent)
        {
            Viso = new DocumentItem<string>(this, nameof(Viso));
        }

        public DocumentItem<string> Viso { get; }
    }
}
