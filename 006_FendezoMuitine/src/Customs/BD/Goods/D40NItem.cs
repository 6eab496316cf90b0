using System.Linq;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The reference of box 40 (D40N) of a goods item.
    /// </summary>
    public class D40NItem : DocumentItem<string>
    {
        public D40NItem(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// While box 40 holds one previous document (D40SAR off), writes the reference of the first
        /// document of the list into the box; with several documents the box is left as it is.
        /// </summary>
        public void FillText()
        {
            var group = Parent as D40Group;
            if (group == null || group.D40SAR.Value)
                return;
            var first = group.OriginList.FirstOrDefault(item => !item.IsDeleted);
            if (first != null)
                Value = first.ReferencePlain;
        }
    }
}
