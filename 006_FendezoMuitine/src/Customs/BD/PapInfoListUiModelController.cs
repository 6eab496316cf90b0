/*
 * Gathers the external-information entries of every goods item in a BD document into one combined
 * list and shows that list in a grid control. InitializeControls fills the list first, then defers
 * building the PapInfoUiModelDescriptor view until ItemList is first read. ExtList exposes the
 * same list so the owning form can compare its entries against each goods item's own list.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd
{
    public class PapInfoListUiModelController : MuitineDocumentUiModelController<BDDocument>
    {
        private Lazy<IUiControl> itemList;

        private PapInfoUiModelDescriptor descriptor;

        /// <summary>
        /// The list starts as a new ExternalInformationList seeded with a BDTemporaryListItem.
        /// </summary>
        private ExternalInformationList list = new ExternalInformationList(new BDTemporaryListItem());
        
        public PapInfoListUiModelController() : base() { }

        public PapInfoListUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

        public IUiControl ItemList
        {
            get
            {
                return itemList.Value;
            }
        }

        public ExternalInformationList ExtList
        {
            get
            {
                return list;
            }
            set
            {
                list = value;
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // For each goods item, its entries are inserted into the item's own list and then
            // appended here, so the combined list holds all items' entries in goods order.
            foreach (var item in dataSource.Goods)
            {
                item.InsertIntoExternalInformationList();
                list.AddRange(item.ExternalInformationList);
            }

            // The descriptor is built over list.View on the first read of ItemList, docked to fill
            // with an 800 by 250 initial size.
            itemList = new Lazy<IUiControl>(() =>
            {
                descriptor = new PapInfoUiModelDescriptor(list.View);

                descriptor.Initialize(Factory);
                var result = descriptor.GetControl();
                result.UiDockStyle = UiDockStyle.Fill;
                result.Size = new System.Drawing.Size(800, 250);
                return result;
            });
        }
    }
}
