using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BdHeaderList<T> : DocumentCollection<T> where T : BDHeaderListItem, new()
    {
        public BdHeaderList()
        {
        }

        public BdHeaderList(IDocument parent, string name) : base(parent, name)
        {
        }

        public BDDocument Bd => (Parent as DocumentGroup)?.Document as BDDocument;
    }
}
