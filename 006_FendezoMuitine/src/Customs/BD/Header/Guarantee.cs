using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class Guarantee : BDHeaderListItem
    {
        public Guarantee()
        {
        }

        public Guarantee(IDocument parent) : base(parent)
        {
        }
    }
}
