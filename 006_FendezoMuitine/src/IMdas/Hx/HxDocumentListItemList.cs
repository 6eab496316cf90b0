using System.Linq;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentListItemList<T> : DocumentCollection<T> where T : HxDocumentListItem, new()
    {
        public HxDocumentListItemList()
        {
        }

        public HxDocumentListItemList(IDocument parent, string name) : base(parent, name)
        {
        }

        public T First => this.FirstOrDefault();
    }
}
