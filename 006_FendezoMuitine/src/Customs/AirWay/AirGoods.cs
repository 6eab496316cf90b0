using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Cmr;
using System.Globalization;
using System.Linq;

namespace Fendezo.Muitine.Customs.AirWay
{
    /// <summary>
    /// The goods rows of the air waybill, with the totals of pieces, gross weight and charges.
    /// </summary>
    public class AirGoods : DocumentCollection<AirGood>
    {
        public AirGoods()
        {
            CreateTotals();
        }

        public AirGoods(IDocument parent, string name) : base(parent, name)
        {
            CreateTotals();
        }

        public ComputedDocumentItem<decimal> Vt_NrSum { get; private set; }

        public ComputedDocumentItem<decimal> BSvorisSum { get; private set; }

        /// <summary>
        /// Sum of the rows' total charges (box "Viso").
        /// </summary>
        public ComputedDocumentItem<decimal> VisoSum { get; private set; }

        /// <summary>
        /// VisoSum as the waybill shows it.
        /// </summary>
        public ComputedDocumentItem<string> Total { get; private set; }

        private void CreateTotals()
        {
            Vt_NrSum = new ComputedDocumentItem<decimal>(this, nameof(Vt_NrSum), () => this.Sum(good => good.Vt_Nr.Vt_Nr.Value));
            BSvorisSum = new ComputedDocumentItem<decimal>(this, nameof(BSvorisSum), () => this.Sum(good => good.BSvoris.BSvoris.Value));
            VisoSum = new ComputedDocumentItem<decimal>(this, nameof(VisoSum), () => this.Sum(good => ToNumber(good.Viso.Viso.Value)));
            Total = new ComputedDocumentItem<string>(this, nameof(Total), () => VisoSum.Value.ToString(CultureInfo.CurrentCulture));
        }

        private static decimal ToNumber(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0m;
        }
    }
}
