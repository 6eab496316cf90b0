using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods.CompensationProducts
{
    /// <summary>
    /// A temporarily imported product of a goods item (taxes table KP7) with its own taxes rows.
    /// </summary>
    public class TemporaryImportedProduct : BDTemporaryListItem
    {
        public TemporaryImportedProduct()
        {
            TemporaryImportedTableTaxes = new TaxesList();
        }

        public TemporaryImportedProduct(BDGood good) : base(good)
        {
            TemporaryImportedTableTaxes = new TaxesList(good, nameof(TemporaryImportedTableTaxes));
        }

        public string LangelId { get; set; }

        public TaxesList TemporaryImportedTableTaxes { get; }
    }
}
