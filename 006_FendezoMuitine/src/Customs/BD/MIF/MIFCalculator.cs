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
        /// The valuation rules are not in the repository; the job does nothing to the data.
        /// </summary>
        protected override void RunAction()
        {
        }
    }
}
