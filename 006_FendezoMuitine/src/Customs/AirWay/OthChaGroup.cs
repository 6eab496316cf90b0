/*
 * Groups four string document items, Oth_Cha1 to Oth_Cha4, each owned by this group; the
 * parameterless constructor leaves the parent null.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class OthChaGroup : DocumentGroup
    {
        public OthChaGroup() : this(null)
        {
        }

        public OthChaGroup(IDocument parent) : base(parent)
        {
            // Item names come from nameof, so renaming a property renames its item as well.
            Oth_Cha1 = new DocumentItem<string>(this, nameof(Oth_Cha1));
            Oth_Cha2 = new DocumentItem<string>(this, nameof(Oth_Cha2));
            Oth_Cha3 = new DocumentItem<string>(this, nameof(Oth_Cha3));
            Oth_Cha4 = new DocumentItem<string>(this, nameof(Oth_Cha4));
        }

        public DocumentItem<string> Oth_Cha1 { get; }

        public DocumentItem<string> Oth_Cha2 { get; }

        public DocumentItem<string> Oth_Cha3 { get; }

        public DocumentItem<string> Oth_Cha4 { get; }
    }
}
