using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods.CompensationProducts
{
    /// <summary>
    /// A compensating product of a goods item (taxes table KP8) with its own taxes rows.
    /// </summary>
    public class CompensationProduct : BDTemporaryListItem
    {
        public CompensationProduct()
        {
            CompensationTableTaxes = new TaxesList();
        }

        public CompensationProduct(BDGood good) : base(good)
        {
            CompensationTableTaxes = new TaxesList(good, nameof(CompensationTableTaxes));
        }

        public string LangelId { get; set; }

        public TaxesList CompensationTableTaxes { get; }

        /// <summary>
        /// The compensating products' header row of a goods item.
        /// </summary>
        public static CompensationProduct CreateCompensationProductHeader(BDGood good)
        {
            return new CompensationProduct(good) { LangelId = "KP8" };
        }
    }
}
