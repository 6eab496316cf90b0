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

        /// <summary>
        /// The first entry; the forms edit it in place, so an empty list gets one.
        /// </summary>
        public T First => GetAt(0);

        /// <summary>
        /// The second entry, added (with the first) when missing.
        /// </summary>
        public T Second => GetAt(1);

        private T GetAt(int index)
        {
            while (Count <= index)
                AddNew();
            return this[index];
        }

        /// <summary>
        /// Appends a new entry numbered after the last one.
        /// </summary>
        public T AddNew()
        {
            var item = new T();
            item.Parent = this;
            item.IsNew = true;
            item.sequenceNumber.Value = Count == 0 ? 1 : this.Max(entry => entry.sequenceNumber.Value) + 1;
            Add(item);
            return item;
        }
    }
}
