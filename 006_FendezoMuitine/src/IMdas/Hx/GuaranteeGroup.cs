/*
 * One guarantee entry, holding a type from the mokgaran classification, a GRN, an access code, the
 * amount to be covered and its currency from valiuta. The four text properties read the items'
 * current values and store no copies.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class GuaranteeGroup : HxDocumentListItem
    {
        public GuaranteeGroup()
        {
            CreateItems();
        }

        public GuaranteeGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            guaranteeType = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.GarantijuTipai.mokgaran), "kodas", this, nameof(guaranteeType));
            GRN = new DocumentItem<string>(this, nameof(GRN));
            accessCode = new DocumentItem<string>(this, nameof(accessCode));
            amountToBeCovered = new DocumentItem<decimal>(this, nameof(amountToBeCovered));
            currency = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta), "kodas", this, nameof(currency));
        }

        public DocumentReferenceItem<string> guaranteeType { get; private set; }

        public DocumentItem<string> GRN { get; private set; }

        public DocumentItem<string> accessCode { get; private set; }

        public DocumentItem<decimal> amountToBeCovered { get; private set; }

        public DocumentReferenceItem<string> currency { get; private set; }

        /// <summary>
        /// guaranteeTypeText, grnText and accessCodeText return the items' Value directly, so they
        /// change whenever the items do.
        /// </summary>
        public string guaranteeTypeText => guaranteeType.Value;

        public string grnText => GRN.Value;

        public string accessCodeText => accessCode.Value;

        /// <summary>
        /// No format or culture is passed, so the result follows the ToString default of the
        /// value's type.
        /// </summary>
        public string amountToBeCoveredText => amountToBeCovered.Value.ToString();
    }
}
