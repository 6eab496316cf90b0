/*
 * Groups four string document items, Hnd_Inf1 to Hnd_Inf4, each owned by this group; the archive
 * row air_arc1 has matching HndInf_ columns.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class HndInfGroup : DocumentGroup
    {
        public HndInfGroup() : this(null)
        {
        }

        public HndInfGroup(IDocument parent) : base(parent)
        {
            // nameof ties each item's name to its property, so renaming a property also renames
            // the item.
            Hnd_Inf1 = new DocumentItem<string>(this, nameof(Hnd_Inf1));
            Hnd_Inf2 = new DocumentItem<string>(this, nameof(Hnd_Inf2));
            Hnd_Inf3 = new DocumentItem<string>(this, nameof(Hnd_Inf3));
            Hnd_Inf4 = new DocumentItem<string>(this, nameof(Hnd_Inf4));
        }

        public DocumentItem<string> Hnd_Inf1 { get; }

        public DocumentItem<string> Hnd_Inf2 { get; }

        public DocumentItem<string> Hnd_Inf3 { get; }

        public DocumentItem<string> Hnd_Inf4 { get; }
    }
}
