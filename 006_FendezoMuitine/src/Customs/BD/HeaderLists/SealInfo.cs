using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class SealInfo : BDHeaderListItem
    {
        public SealInfo()
        {
        }

        public SealInfo(IDocument parent) : base(parent)
        {
        }
    }
}
