/*
 * A temporary list row with no members of its own; both constructors just defer to
 * BDTemporaryListItem.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class SupplementaryUnit : BDTemporaryListItem
    {
        public SupplementaryUnit()
        {
        }

        public SupplementaryUnit(IDocument parent) : base(parent)
        {
        }
    }
}
