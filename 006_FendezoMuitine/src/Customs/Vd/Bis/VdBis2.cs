/*
 * Navigates the VD goods of a BDDocument one at a time and assembles the full BIS form. The
 * document controller keeps a 1-based current item index and the selected BDGood. Setting the
 * selection rebinds the shared VdBisUiModelController to that good's VdbisPart and refreshes its
 * item image. The item setter, SetItemByGood and the series setter all select through the
 * SelectedItem property, and the GoTo methods go through the item setter. The descriptor stacks
 * the five sections from VdBis1 at fixed vertical offsets.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Vd;
using System;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Vd.Bis
{
    public class VdBisDocumentUiModelController : MuitineDocumentUiModelController<BDDocument>
    {
        private VdBisUiModelController vdbisUiModelController;
        private BDGood selectedItem;
        public VdBisUiModelController VdBisUiModelController { get { return vdbisUiModelController; } }
        public event EventHandler CloseForm = (a, b) => { };
        public void OnCloseForm() => CloseForm.Invoke(this, new EventArgs());
        /// <summary>
        /// Setting the page also writes it into the header's VdBisNo.
        /// </summary>
        public int CurrentPage
        {
            get => currentPage;
            set
            {
                currentPage = value;
                dataSource.VDHeader.VdBisNo.Value = value;
            }
        }
        private int currentPage = 1;
        /// <summary>
        /// The index is 1-based, so a value of 3 selects VDgoods[2]. The setter ignores any value
        /// greater than VDgoods.Count.
        /// </summary>
        public int CurrentItem
        {
            get => currentItem;
            set
            {
                if (bd.Goods.VDgoods.Count >= value)
                {
                    currentItem = value;
                    SelectedItem = bd.Goods.VDgoods[value - 1];
                }
            }
        }
        /// <summary>
        /// Looks for a good flagged VDWAS whose D321 equals the value. If there is none, the
        /// selection stays unchanged.
        /// </summary>
        public int CurrentGoodSeries
        {
            get => SelectedItem.D321.Value;
            set
            {
                if (!bd.Goods.Exists(item => item.VDWAS.Value && item.D321.Value == value))
                    return;
                SetItemByGood(bd.Goods.Find(item => item.VDWAS.Value && item.D321.Value == value));
            }
        }
        /// <summary>
        /// Matches on D321 rather than by reference, writes the 1-based index straight into the
        /// field, and then rebinds through SelectedItem. For example, a match at list index 2 gives
        /// currentItem 3. If no VD good matches, nothing changes.
        /// </summary>
        internal void SetItemByGood(BDGood good)
        {
            var header = bd.Goods.VDgoods.FirstOrDefault(it => it.D321.Value == good.D321.Value);
            if (header != null)
            {
                currentItem = bd.Goods.VDgoods.IndexOf(header) + 1;
                SelectedItem = header;
            }
        }
        private int currentItem = 1;

        public VdBisDocumentUiModelController()
        {

        }
        /// <summary>
        /// Starts on the first VD good and falls back to bd.Goods[0] when there is none. The field
        /// is set directly because the SelectedItem setter uses vdbisUiModelController, which is
        /// created only afterwards.
        /// </summary>
        public VdBisDocumentUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            bd = dataSource as BDDocument;
            selectedItem = bd.Goods.VDgoods.FirstOrDefault();
            var v = bd.Goods[0];

            if (SelectedItem == null)
                selectedItem = v;

            vdbisUiModelController = new VdBisUiModelController(factory, SelectedItem.VdbisPart, this);
            // State changes from the item controller are raised again as this document's own state
            // change, keeping the original sender.
            vdbisUiModelController.DocumentStateChanged += (object sender, EventArgs e) => OnDocumentStateChanged(sender);
        }

        /// <summary>
        /// Every assignment rebinds the item controller and refreshes its image.
        /// </summary>
        public BDGood SelectedItem
        {
            get => selectedItem; set
            {
                selectedItem = value;
                ResetBinding();
                vdbisUiModelController.SetItemImage();
            }
        }
        public void ResetBinding()
        {
            vdbisUiModelController.UpdateBindings(SelectedItem.VdbisPart);
        }
        public void GoToPrevious()
        {
            if (CurrentItem == 1)
                return;

            CurrentItem -= 1;
        }

        public void GoToNext()
        {
            // The end of the list is taken from VDHeader.VDGoodsCount. The step still goes through
            // CurrentItem's own bound check.
            if (CurrentItem == bd.VDHeader.VDGoodsCount)
                return;

            CurrentItem += 1;
        }
        public void GoToLast()
        {
            if (CurrentItem == bd.VDHeader.VDGoodsCount)
                return;

            CurrentItem = bd.VDHeader.VDGoodsCount;

        }
        public void GoToFirst()
        {
            if (CurrentItem == 1)
                return;

            CurrentItem = 1;
        }
        void UpdateBindings()
        {
            vdbisUiModelController.UpdateBindings(SelectedItem.VdbisPart);
        }
        private BDDocument bd;
    }
    public class VdBisDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<VdBisDocumentUiModelController>
    {
        public VdBisDocumentUiModelDescriptor(VdBisDocumentUiModelController controller) : base(controller)
        {
        }

        public VdBisDocumentUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Offsets 0, 244, 538, 767 and 944 make the first four sections 244, 294, 229 and 177
            // pixels tall. If a section's height changes, every offset below it has to move.
            Add(new VdBis11UiModelDecriptor(controller), new Point(0, 0));
            Add(new VdBis12UiModelDecriptor(controller), new Point(0, 244));
            Add(new VdBis13UiModelDecriptor(controller), new Point(0, 538));
            Add(new VdBis14UiModelDecriptor(controller), new Point(0, 767));
            Add(new VdBis15UiModelDecriptor(controller), new Point(0, 944));
        }
    }
}
