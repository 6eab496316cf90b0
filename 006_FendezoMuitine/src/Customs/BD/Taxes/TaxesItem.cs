using Fendezo.Muitine.Customs.BD.Goods;
using System;
using Fendezo.Muitine.Customs.BD.Taxes.MokesciuPavadinimai;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class TaxesItem : BDGoodListItem
    {
        public TaxesItem()
        {
            TaxCode = new DocumentReferenceItem<string>(typeof(mokpav), "kodas", this, nameof(TaxCode));
        }

        public TaxesItem(IDocument parent) : base(parent)
        {
            TaxCode = new DocumentReferenceItem<string>(typeof(mokpav), "kodas", this, nameof(TaxCode));
        }

        /// <summary>
        /// Tax names whose duty row is not calculated.
        /// </summary>
        public static readonly string[] DutyWithoutCalculation = new string[0];

        /// <summary>
        /// Tax names whose excise row is not calculated.
        /// </summary>
        public static readonly string[] ExciseWithoutCalculation = { "AKC_PTO" };

        /// <summary>
        /// Tax names whose VAT row is not calculated.
        /// </summary>
        public static readonly string[] PvmWithoutCalculation = { "PVM_PTO" };

        public DocumentReferenceItem<string> TaxCode { get; }

        public string MokestName => Mokest.Value;

        /// <summary>
        /// The row's tax sum.
        /// </summary>
        public decimal Suma => MSuma.Value;

        /// <summary>
        /// The row's kind for its manual calculation: VAT for a B.. type, excise for a 1.. type,
        /// else duty (as the taxes calculator tells its rows apart).
        /// </summary>
        public ManualTaxType ManualTax => (MTipas.Value ?? "").StartsWith("B") ? ManualTaxType.Pvm
            : (MTipas.Value ?? "").StartsWith("1") ? ManualTaxType.Excise : ManualTaxType.Duty;

        /// <summary>
        /// Duty is base times rate, rounded to whole units away from zero; a row whose sum is
        /// entered by hand (MPagrNo) keeps its sum.
        /// </summary>
        public void CalculateDutyTax()
        {
            if (!MPagrNo.Value)
                MSuma.Value = MPagr.Value * MNorma.Value;
            MSuma.Value = Math.Round(MSuma.Value, 0, MidpointRounding.AwayFromZero);
        }
    }
}
