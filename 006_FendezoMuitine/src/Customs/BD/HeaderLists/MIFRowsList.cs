using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd.MIF;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    /// <summary>
    /// The valuation (MIF) rows of a declaration or of a goods item, with the sums the MIF form
    /// takes from the goods items.
    /// </summary>
    public class MIFRowsList : DocumentCollection<MIFRow>, IDocumentListMember
    {
        public MIFRowsList()
        {
        }

        public MIFRowsList(IDocument parent, string name) : base(parent, name)
        {
        }

        public MIFRowsList(MIFData data) : base(data, nameof(MIFData.Rows))
        {
            Data = data;
        }

        public MIFData Data { get; }

        public bool IsGoodData => Data?.IsGoodData ?? false;

        public BDDocument Bd => Data?.BD ?? FindParent<BDDocument>();

        public BDGood Good => Data != null ? Data.Good : FindParent<BDGood>();

        private bool distributeToGoods;

        /// <summary>
        /// The declaration's expenses are distributed to its goods items.
        /// </summary>
        public bool DistributeToGoods
        {
            get { return distributeToGoods; }
            set
            {
                if (distributeToGoods == value)
                    return;
                distributeToGoods = value;
                DistributeToGoodsChangedEvent?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler DistributeToGoodsChangedEvent;

        private T FindParent<T>() where T : class, IDocument
        {
            IDocument node = Parent;
            while (node != null)
            {
                if (node is T found)
                    return found;
                node = node.Parent;
            }
            return null;
        }

        /// <summary>
        /// The kind of the rows: valuation (MIF) rows.
        /// </summary>
        public string ListInfoType => "MIF";

        public string ListInfoLangel => null;

        /// <summary>
        /// The number (D321) of the goods item the rows belong to; 0 for the declaration's rows.
        /// </summary>
        public int ListInfoItemId => Good?.D321.Value ?? 0;

        public bool IsIMDAS()
        {
            return Bd?.IsIMdas ?? false;
        }

        /// <summary>
        /// The goods items the sums are taken from: the item itself, or the declaration's items
        /// (only those valued by the transaction value method when ContractGoods is set).
        /// </summary>
        private IEnumerable<BDGood> SourceGoods
        {
            get
            {
                if (Good != null)
                    return new[] { Good };
                var goods = Bd?.Goods ?? new List<BDGood>();
                return Data != null && Data.ContractGoods ? goods.Where(good => good.IsTransactionValueMethod) : goods;
            }
        }

        /// <summary>
        /// Gross mass (box 35) of the goods items.
        /// </summary>
        public void CalculateBruttoMass(bool isFromTransactionValue)
        {
            var sum = SourceGoods.Sum(good => good.D35.Value);
            if (isFromTransactionValue)
                Data.TransactionBruttoMass.Value = sum;
            else
                Data.BruttoMass.Value = sum;
        }

        /// <summary>
        /// Net mass (box 38) of the goods items.
        /// </summary>
        public void CalculateNettoMass(bool isFromTransactionValue)
        {
            var sum = SourceGoods.Sum(good => good.D38.Value);
            if (isFromTransactionValue)
                Data.TransactionNetMass.Value = sum;
            else
                Data.NetMass.Value = sum;
        }

        /// <summary>
        /// Item price (box 42) of the goods items.
        /// </summary>
        public void CalculateActualSum(bool isFromTransactionValue)
        {
            var sum = SourceGoods.Sum(good => good.D42.D42.Value);
            if (isFromTransactionValue)
                Data.TransactionValueSum.Value = sum;
            else
                Data.ActualValueSum.Value = sum;
        }

        /// <summary>
        /// The expenses sum is the rows' sums in euro. How the other summary sums (CIF, statistical
        /// value, VAT) follow from the rows is not in the repository, so they are left as they are.
        /// </summary>
        public void RefreshExpenses()
        {
            if (Data != null)
                Data.ExpensesSum.Value = this.Where(row => !row.IsDeleted).Sum(row => row.Total);
        }
    }
}
