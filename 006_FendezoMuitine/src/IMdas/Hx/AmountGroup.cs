/*
 * Pairs a decimal amount with a currency reference to the valiuta classification. The declaration
 * and its goods items use separate instances for postal charges, intrinsic value, postal value and
 * transport costs, each parented to its owner.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// An amount with its currency.
    /// </summary>
    public class AmountGroup : DocumentGroup
    {
        public AmountGroup()
        {
            CreateItems();
        }

        public AmountGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            amount = new DocumentItem<decimal>(this, nameof(amount));
            currency = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta), "kodas", this, nameof(currency));
        }

        public DocumentItem<decimal> amount { get; private set; }

        public DocumentReferenceItem<string> currency { get; private set; }
    }
}
