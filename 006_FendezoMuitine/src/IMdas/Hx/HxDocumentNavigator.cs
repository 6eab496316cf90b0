using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// Pages through the goods items of an IMDAS declaration: the goods list shows View, the
    /// items of the current page, and the current item is the one focused.
    /// </summary>
    public class HxDocumentNavigator : DocumentGroup
    {
        private int currentGoodIndex = 1;
        private int currentPageIndex = 1;

        public HxDocumentNavigator()
        {
        }

        public HxDocumentNavigator(IDocument parent) : base(parent)
        {
        }

        /// <summary>
        /// Goods items on one page.
        /// </summary>
        public int PageSize { get; set; } = 10;

        private HxDocument Hx => Parent as HxDocument;

        private IList<GoodsItemGroup> Goods => (IList<GoodsItemGroup>)Hx?.Declaration.GoodsShipment.GoodsItem ?? new List<GoodsItemGroup>();

        /// <summary>
        /// The goods items of each page.
        /// </summary>
        public List<List<GoodsItemGroup>> Pages { get; private set; } = new List<List<GoodsItemGroup>>();

        /// <summary>
        /// The items of the current page.
        /// </summary>
        public OrmEntity<GoodsItemGroup> View { get; } = new OrmEntity<GoodsItemGroup>();

        public int TotalGoods => Goods.Count;

        public int TotalPages => Pages.Count;

        /// <summary>
        /// Number of the current goods item, from 1.
        /// </summary>
        public int CurrentGoodIndex
        {
            get { return currentGoodIndex; }
            set { SetCurrentGood(value); }
        }

        /// <summary>
        /// Number of the current page, from 1; going to a page makes its first item current.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return currentPageIndex; }
            set { SetCurrentGood((Math.Max(1, Math.Min(value, TotalPages)) - 1) * PageSize + 1); }
        }

        public GoodsItemGroup CurrentGood => TotalGoods == 0 ? null : Goods[currentGoodIndex - 1];

        /// <summary>
        /// Rebuilds the pages from the document's goods items and keeps the current item in range.
        /// </summary>
        public void Update()
        {
            var goods = Goods;
            Pages = new List<List<GoodsItemGroup>>();
            for (int i = 0; i < goods.Count; i += PageSize)
                Pages.Add(goods.Skip(i).Take(PageSize).ToList());
            SetCurrentGood(currentGoodIndex);
        }

        public void FirstGood()
        {
            SetCurrentGood(1);
        }

        public void PreviousGood()
        {
            SetCurrentGood(currentGoodIndex - 1);
        }

        public void NextGood()
        {
            SetCurrentGood(currentGoodIndex + 1);
        }

        public void LastGood()
        {
            SetCurrentGood(TotalGoods);
        }

        private void SetCurrentGood(int index)
        {
            currentGoodIndex = Math.Max(1, Math.Min(index, TotalGoods));
            currentPageIndex = TotalGoods == 0 ? 1 : (currentGoodIndex - 1) / PageSize + 1;
            // FillFrom tells the goods list to show the page.
            View.FillFrom(new OrmEntity<GoodsItemGroup>(Pages.Count >= currentPageIndex ? Pages[currentPageIndex - 1] : new List<GoodsItemGroup>()));
        }
    }
}
