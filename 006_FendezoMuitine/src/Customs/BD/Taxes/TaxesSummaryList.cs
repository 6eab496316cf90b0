using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// The declaration's tax totals: one row for each tax type (MTipas) and payment method (MBudas)
    /// with the sum (MSuma) of the goods' taxes rows of that type and method. The rows are worked
    /// out from the goods, so they are no part of the document.
    /// </summary>
    public class TaxesSummaryList : OrmEntity<BDGoodListItem>
    {
        private readonly BDHeader header;

        public TaxesSummaryList(BDHeader header)
        {
            this.header = header;
        }

        /// <summary>
        /// Writes each goods item's box 47 total, then puts the sums of all goods' taxes rows,
        /// in the order the types first appear, in place of the rows of the list.
        /// </summary>
        public void CalculateTotals()
        {
            var goods = header?.Bd?.Goods;
            if (goods == null)
                return;
            foreach (var good in goods.Where(item => !item.IsDeleted))
                good.Taxes.CalculateTotals();
            var rows = goods.Where(good => !good.IsDeleted)
                .SelectMany(good => good.Taxes)
                .Where(tax => !tax.IsDeleted)
                .GroupBy(tax => new { Tipas = tax.MTipas.Value, Budas = tax.MBudas.Value })
                .Select(group =>
                {
                    var row = new BDGoodListItem();
                    row.MTipas.Value = group.Key.Tipas;
                    row.MBudas.Value = group.Key.Budas;
                    row.MSuma.Value = group.Sum(tax => tax.MSuma.Value);
                    return row;
                })
                .ToList();
            FillFrom(new OrmEntity<BDGoodListItem>(rows));
        }
    }
}
