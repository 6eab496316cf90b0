using System.Linq;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// The customs valuation data (MIF) of a declaration or of one of its goods items.
    /// </summary>
    public class MIFData : DocumentGroup
    {
        public MIFData()
        {
            ActualMainValueSum = new DocumentItem<string>(this, nameof(ActualMainValueSum));
            ActualValueCurrencyReference = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(ActualValueCurrencyReference));
            BruttoMass = new DocumentItem<decimal>(this, nameof(BruttoMass));
            NetMass = new DocumentItem<decimal>(this, nameof(NetMass));
            ActualValueSum = new DocumentItem<decimal>(this, nameof(ActualValueSum));
            TransactionBruttoMass = new DocumentItem<decimal>(this, nameof(TransactionBruttoMass));
            TransactionNetMass = new DocumentItem<decimal>(this, nameof(TransactionNetMass));
            TransactionValueSum = new DocumentItem<decimal>(this, nameof(TransactionValueSum));
            TransactionValueCurrencyReference = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(TransactionValueCurrencyReference));
            StatisticalValueSum = new DocumentItem<decimal>(this, nameof(StatisticalValueSum));
            CifSum = new DocumentItem<decimal>(this, nameof(CifSum));
            ExpensesSum = new DocumentItem<decimal>(this, nameof(ExpensesSum));
            VatSum = new DocumentItem<decimal>(this, nameof(VatSum));
            Rows = new MIFRowsList(this);
        }

        public MIFData(IDocument parent) : this()
        {
            Parent = parent;
        }

        public bool IsGoodData { get; set; }

        public BDDocument BD { get; set; }

        public BDGood Good { get; set; }

        public MIFRowsList Rows { get; }

        /// <summary>
        /// Expenses are distributed to the goods items.
        /// </summary>
        public bool DistributeToGoods { get; set; }

        /// <summary>
        /// Only goods valued by the transaction value method take part.
        /// </summary>
        public bool ContractGoods { get; set; }

        public int IsForTransactionValueMethodGoods { get; set; }

        public DocumentItem<string> ActualMainValueSum { get; }

        public DocumentReferenceItem<string> ActualValueCurrencyReference { get; }

        public string ActualValueCurrency { get; set; }

        public DocumentItem<decimal> BruttoMass { get; }

        public DocumentItem<decimal> NetMass { get; }

        public DocumentItem<decimal> ActualValueSum { get; }

        public DocumentItem<decimal> TransactionBruttoMass { get; }

        public DocumentItem<decimal> TransactionNetMass { get; }

        public DocumentItem<decimal> TransactionValueSum { get; }

        public DocumentReferenceItem<string> TransactionValueCurrencyReference { get; }

        public DocumentItem<decimal> StatisticalValueSum { get; }

        public DocumentItem<decimal> CifSum { get; }

        public DocumentItem<decimal> ExpensesSum { get; }

        public DocumentItem<decimal> VatSum { get; }

        /// <summary>
        /// The valuation form's controls are bound to the data itself, not to its edit copy, so the
        /// edit ends keeping the values the form set (the copy's would take back the distribution
        /// and contract goods flags).
        /// </summary>
        public override void CommitEdit()
        {
            CancelEdit();
        }

        /// <summary>
        /// Takes the declaration's rows that are this data's (under its goods item's number, D321; 0 for
        /// the declaration's own) and the distribution flag.
        /// </summary>
        protected void TakeRows()
        {
            var source = BD?.Header?.MifRows;
            if (source == null)
                return;
            Rows.AddRange(source.Where(row => row.D321.Value == Rows.ListInfoItemId));
            DistributeToGoods = source.DistributeToGoods;
        }

        /// <summary>
        /// Writes the edited valuation rows back to the declaration they were taken from, in place of
        /// its rows under the same number.
        /// </summary>
        public virtual void CommitToBd()
        {
            var target = BD?.Header?.MifRows;
            if (target == null)
                return;
            target.RemoveAll(row => row.D321.Value == Rows.ListInfoItemId);
            target.AddRange(Rows);
        }

        /// <summary>
        /// Makes the expenses rows of a goods item; the rows' rules are not in the repository.
        /// </summary>
        public virtual void CalculateExpensesRows()
        {
        }
    }
}
