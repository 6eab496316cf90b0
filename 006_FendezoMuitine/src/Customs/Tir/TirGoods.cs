using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Cmr;
using System.Linq;

namespace Fendezo.Muitine.Customs.Tir
{
    /// <summary>
    /// The goods rows of the carnet, with the total weight of box 11.
    /// </summary>
    public class TirGoods : DocumentCollection<TirGood>
    {
        public TirGoods()
        {
            T11Sum = new ComputedDocumentItem<decimal>(this, nameof(T11Sum), () => this.Sum(good => good.T11.T11.Value));
        }

        public TirGoods(IDocument parent, string name) : base(parent, name)
        {
            T11Sum = new ComputedDocumentItem<decimal>(this, nameof(T11Sum), () => this.Sum(good => good.T11.T11.Value));
        }

        public ComputedDocumentItem<decimal> T11Sum { get; }
    }
}
