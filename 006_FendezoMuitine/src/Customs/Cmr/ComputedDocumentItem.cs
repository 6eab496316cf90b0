using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// An item worked out from other items (a total of goods rows, an amount in words) each time
    /// it is read.
    /// </summary>
    public class ComputedDocumentItem<T> : DocumentItem<T>
    {
        private readonly Func<T> total;

        public ComputedDocumentItem(IDocument parent, string name, Func<T> total) : base(parent, name)
        {
            this.total = total;
        }

        /// <summary>
        /// Set when a value it is worked out from changed, so the total's control re-reads it.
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

        protected override T GetValue()
        {
            return total();
        }
    }
}
