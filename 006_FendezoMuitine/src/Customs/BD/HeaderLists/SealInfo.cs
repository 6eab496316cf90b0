/*
 * Describes one entry of the Seals list of NctsMdasData, with a seal number and a note as text
 * items. Both constructors create the same two items; only the second one passes a parent to the
 * base.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class SealInfo : BDHeaderListItem
    {
        public SealInfo()
        {
            SealNumber = new DocumentItem<string>(this, nameof(SealNumber));
            SealNote = new DocumentItem<string>(this, nameof(SealNote));
        }

        public SealInfo(IDocument parent) : base(parent)
        {
            SealNumber = new DocumentItem<string>(this, nameof(SealNumber));
            SealNote = new DocumentItem<string>(this, nameof(SealNote));
        }

        public DocumentItem<string> SealNumber { get; }

        public DocumentItem<string> SealNote { get; }
    }
}
