using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// A total of the goods rows: its value is worked out from the rows each time it is read.
    /// </summary>
    public class CmrGoodsSumItem : DocumentItem<decimal>
    {
        private readonly Func<decimal> sum;

        public CmrGoodsSumItem(IDocument parent, string name, Func<decimal> sum) : base(parent, name)
        {
            this.sum = sum;
        }

        /// <summary>
        /// Set when a row value changed, so the total's control re-reads it.
        /// </summary>
        public new bool MustUpdate
        {
            get { return base.MustUpdate; }
            set
            {
                if (value)
                    SetMustUpdate();
                else
                    ResetMustUpdate();
            }
        }

        protected override decimal GetValue()
        {
            return sum();
        }
    }
}
