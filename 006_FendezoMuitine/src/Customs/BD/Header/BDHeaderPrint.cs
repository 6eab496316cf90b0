/*
 * Gives read-only totals over a declaration's goods for display. Each total property hands a
 * selector to the private Sum, which walks header.Bd.Goods on every read, so values are never
 * cached and follow edits at once. A header without Bd gives a null registration number and 0 for
 * every total.
 */
using System;
using System.Linq;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The values of a declaration's header as its summary and print show them: the registration
    /// number and the totals of its goods.
    /// </summary>
    public class BDHeaderPrint
    {
        private readonly BDHeader header;

        public BDHeaderPrint(BDHeader header)
        {
            this.header = header;
        }

        public string D07RegistrationNumber => header.Bd?.RegistrationNumber;

        public decimal AllGoodsWorthSum => Sum(good => good.D42.D42.Value);

        public decimal AllGoodsQuantitySum => Sum(good => good.D41.D41K.Value);

        public decimal AllGoodsNettoMassSum => Sum(good => good.D38.Value);

        public decimal AllGoodsBruttoMassSum => Sum(good => good.D35.Value);

        public decimal AllGoodsStatisticalValueSum => Sum(good => good.D46.Value);

        public decimal AllMuitasTaxesSum => Sum(good => good.Print.MuitasTaxesSum);

        public decimal AllAkcizasTaxesSum => Sum(good => good.Print.AkcizasTaxesSum);

        public decimal AllPVMTaxesSum => Sum(good => good.Print.PVMTaxesSum);

        public decimal AllTaxesSum => Sum(good => good.D47.D47S.Value);

        private decimal Sum(Func<BDGood, decimal> value)
        {
            // An empty goods list also sums to 0; for example, D35 values 10.5 and 4.5 give an
            // AllGoodsBruttoMassSum of 15.
            return header.Bd?.Goods.Sum(value) ?? 0m;
        }
    }
}
