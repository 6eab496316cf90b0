using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// Carries the valuation data (MIF) into the declaration's goods items.
    /// </summary>
    public class MIFCalculator : SimpleDataTaskRunner
    {
        public MIFCalculator() : base(MuitineApplication.Environment)
        {
        }

        public BDDocument BD { get; set; }

        /// <summary>
        /// Set, only this goods item is calculated.
        /// </summary>
        public BDGood Good { get; set; }

        public MIFMode Mode { get; set; }

        /// <summary>
        /// The goods item set takes the sum in euro of its own valuation rows as its adjustment
        /// (box 45, shown beside its MIF button). How the declaration's rows are distributed to the
        /// items is not in the repository, so the declaration's calculation changes nothing.
        /// </summary>
        protected override void RunAction()
        {
            var rows = BD?.Header?.MifRows;
            if (rows == null || Good == null)
                return;
            Good.D45.Value = rows.Where(row => !row.IsDeleted && row.D321.Value == Good.D321.Value).Sum(row => row.Total);
        }
    }
}
