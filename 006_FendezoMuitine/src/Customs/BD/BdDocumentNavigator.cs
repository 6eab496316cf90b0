using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Moves through the goods of a declaration: the good shown on the main form and the page of
    /// the additional sheets (BIS) with its goods.
    /// </summary>
    public class BdDocumentNavigator : DocumentGroup
    {
        private int goodIndex = 1;
        private int bisGoodIndex = 1;

        public BdDocumentNavigator()
        {
        }

        public BdDocumentNavigator(IDocument parent) : base(parent)
        {
        }

        public bool IsGoodsCountJustChanged { get; set; }

        public override BDDocument Bd => Parent as BDDocument;

        private IList<BDGood> Goods => (IList<BDGood>)Bd?.Goods ?? new List<BDGood>();

        /// <summary>
        /// A BIS page shows one good instead of a full page.
        /// </summary>
        public bool IsOneItemMode { get; set; }

        /// <summary>
        /// The good to focus once after the forms are refreshed.
        /// </summary>
        public BDGood OneTimeFocusGood { get; set; }

        private int PageSize => IsOneItemMode ? 1 : Math.Max(1, Bd?.Header?.GoodsCountInBisPage ?? 3);

        public int TotalGoods => Goods.Count;

        /// <summary>
        /// The BIS pages hold the goods after the first, which the main form shows.
        /// </summary>
        public int TotalPages => TotalGoods < 2 ? 1 : (TotalGoods - 1 + PageSize - 1) / PageSize;

        /// <summary>
        /// Number of the current good, from 1: the first is on the main form, the others on the
        /// BIS pages, whose current good follows it.
        /// </summary>
        public int GoodIndex
        {
            get { return goodIndex; }
            set
            {
                goodIndex = Math.Max(1, Math.Min(value, Math.Max(1, TotalGoods)));
                if (goodIndex >= 2)
                    bisGoodIndex = goodIndex;
            }
        }

        public BDGood Good => GoodAt(GoodIndex);

        /// <summary>
        /// Number of the BIS page, from 1; going to a page makes its first good current there.
        /// </summary>
        public int BisPageIndex
        {
            get { return bisGoodIndex < 2 ? 1 : (bisGoodIndex - 2) / PageSize + 1; }
            set { GoodIndex = (Math.Max(1, Math.Min(value, TotalPages)) - 1) * PageSize + 2; }
        }

        /// <summary>
        /// Number of the good current on the BIS pages, from 1.
        /// </summary>
        public int BisGoodIndex
        {
            get { return bisGoodIndex; }
            set { GoodIndex = Math.Max(2, value); }
        }

        public BDGood BisGood => GoodAt(BisGoodIndex);

        /// <summary>
        /// The goods of the current BIS page.
        /// </summary>
        public BisDocument BisDocument
        {
            get
            {
                var first = 1 + (BisPageIndex - 1) * PageSize;
                var page = Goods.Skip(first).Take(PageSize).ToList();
                return new BisDocument
                {
                    PageNo = BisPageIndex,
                    FirstGood = page.ElementAtOrDefault(0),
                    SecondGood = page.ElementAtOrDefault(1),
                    ThirdGood = page.ElementAtOrDefault(2),
                    FourthGood = page.ElementAtOrDefault(3),
                    FifthGood = page.ElementAtOrDefault(4),
                    SixthGood = page.ElementAtOrDefault(5)
                };
            }
        }

        public void FirstGood()
        {
            GoodIndex = 1;
        }

        public void PreviousGood()
        {
            GoodIndex = GoodIndex - 1;
        }

        public void NextGood()
        {
            GoodIndex = GoodIndex + 1;
        }

        public void LastGood()
        {
            GoodIndex = TotalGoods;
        }

        /// <summary>
        /// Back to the first good and the first page.
        /// </summary>
        public void Reset()
        {
            goodIndex = 1;
            bisGoodIndex = 1;
            OneTimeFocusGood = null;
            IsGoodsCountJustChanged = false;
        }

        private BDGood GoodAt(int index)
        {
            var goods = Goods;
            return index >= 1 && index <= goods.Count ? goods[index - 1] : null;
        }
    }
}
