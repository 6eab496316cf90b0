using Fendezo.Muitine.Core.Document;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// The goods rows the form of the chosen blank shows, with the gross weight and volume totals.
    /// </summary>
    public class CmrGoodsForForm : DocumentCollection<CmrGood>
    {
        public CmrGoodsForForm()
        {
            C11BRSum = new ComputedDocumentItem<decimal>(this, nameof(C11BRSum), () => this.Sum(good => good.C11.C11BR.Value));
            C12TSum = new ComputedDocumentItem<decimal>(this, nameof(C12TSum), () => this.Sum(good => good.C12.C12T.Value));
        }

        public CmrGoodsForForm(IDocument parent, string name) : base(parent, name)
        {
            C11BRSum = new ComputedDocumentItem<decimal>(this, nameof(C11BRSum), () => this.Sum(good => good.C11.C11BR.Value));
            C12TSum = new ComputedDocumentItem<decimal>(this, nameof(C12TSum), () => this.Sum(good => good.C12.C12T.Value));
        }

        public ComputedDocumentItem<decimal> C11BRSum { get; }

        public ComputedDocumentItem<decimal> C12TSum { get; }

        /// <summary>
        /// Makes the list hold the given rows.
        /// </summary>
        public void Fill(IEnumerable<CmrGood> goods)
        {
            var rows = goods.ToList();
            if (rows.SequenceEqual(this))
                return;
            Clear();
            AddRange(rows);
        }
    }
}
