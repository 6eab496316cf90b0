using System.Linq;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The values of a goods item as the declaration's summary and print show them; the tax sums
    /// are of the item's tax rows by type (MTipas A.. duty, 1.. excise, B.. VAT).
    /// </summary>
    public class BDGoodPrint
    {
        private readonly BDGood good;

        public BDGoodPrint(BDGood good)
        {
            this.good = good;
        }

        public string D33Full => string.Concat(good.D33.D33.Value, good.D33.D332.Value, good.D33.D333.Value, good.D33.D334.Value);

        public string D42WithCurrencyPrint => good.D42.D42.Value + " " + good.Bd?.Header.D22.D22V.Value;

        public decimal MuitasTaxesSum => TaxesSum("A");

        public decimal AkcizasTaxesSum => TaxesSum("1");

        public decimal PVMTaxesSum => TaxesSum("B");

        private decimal TaxesSum(string type)
        {
            return good.Taxes.Where(row => (row.MTipas.Value ?? "").StartsWith(type)).Sum(row => row.MSuma.Value);
        }
    }
}
