/*
 * A list row of a goods item: an order number, text fields, a payment method and tax type checked
 * against their classifiers by code, decimal amounts, a flag and a date. Good finds the owning
 * BDGood by walking up the parent chain.
 */
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class BDGoodListItem : BDHeaderListItem
    {
        /// <summary>
        /// Chains with a null parent, so the same fields are created however the row is built.
        /// </summary>
        public BDGoodListItem() : this(null)
        {
        }

        public BDGoodListItem(IDocument parent) : base(parent)
        {
            EilNr = new DocumentItem<int>(this, nameof(EilNr));
            IPAVAD = new DocumentItem<string>(this, nameof(IPAVAD));
            Inftip = new DocumentItem<string>(this, nameof(Inftip));
            Langel = new DocumentItem<string>(this, nameof(Langel));
            // The reference items point at a classifier type and its key field, here kodas.
            MBudas = new DocumentReferenceItem<string>(typeof(Basic.Classification.MokejimoBudai.mokbudai), "kodas", this, nameof(MBudas));
            MNorma = new DocumentItem<decimal>(this, nameof(MNorma));
            MPagr = new DocumentItem<decimal>(this, nameof(MPagr));
            MPagrNo = new DocumentItem<bool>(this, nameof(MPagrNo));
            MSuma = new DocumentItem<decimal>(this, nameof(MSuma));
            MTipas = new DocumentReferenceItem<string>(typeof(Basic.Classification.Mokesciai.mokesti), "kodas", this, nameof(MTipas));
            Mokest = new DocumentItem<string>(this, nameof(Mokest));
            INUMER = new DocumentItem<string>(this, nameof(INUMER));
            IDATA = new DocumentItem<DateTime>(this, nameof(IDATA));
            PrPap_N03 = new DocumentItem<int>(this, nameof(PrPap_N03));
        }

        /// <summary>
        /// The goods item this row belongs to: the first BDGood up the parent chain.
        /// </summary>
        public BDGood Good
        {
            get
            {
                IDocument node = Parent;
                while (node != null)
                {
                    // The nearest BDGood up the chain wins, even when several groups or lists lie
                    // between the row and the good.
                    if (node is BDGood good)
                        return good;
                    node = node.Parent;
                }
                // Reached when the chain ends without a good, for example for a row built without
                // a parent.
                return null;
            }
        }

        public DocumentItem<int> EilNr { get; }

        public DocumentItem<string> IPAVAD { get; }

        public DocumentItem<string> Inftip { get; }

        public DocumentItem<string> Langel { get; }

        public DocumentReferenceItem<string> MBudas { get; }

        public DocumentItem<decimal> MNorma { get; }

        public DocumentItem<decimal> MPagr { get; }

        public DocumentItem<bool> MPagrNo { get; }

        public DocumentItem<decimal> MSuma { get; }

        public DocumentReferenceItem<string> MTipas { get; }

        public DocumentItem<string> Mokest { get; }

        public DocumentItem<string> INUMER { get; }

        public DocumentItem<DateTime> IDATA { get; }

        public DocumentItem<int> PrPap_N03 { get; }
    }
}
