/*
 * List descriptor for a goods list attached to a BD document. The constructor keeps the list as a
 * BdGoodList<T> when it is one. Sorting and new-row defaults only act through that typed
 * reference. Editing a row opens a BdBisItemUiModelForm with an edit-mode controller. Empty
 * records are cleared when the form closes.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public abstract class BdBisListUiModelDescriptor<T> : BdDocumentListUiModelDescriptor<T> where T : Goods.BDGoodListItem, new()
    {
        private BdGoodList<T> goodList;

        public BdGoodList<T> GoodList => goodList;

        public BdBisListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list, Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(document, list, descriptorGetter)
        {          
            // The cast yields null for any other collection type. SortList and SetNewRowValues
            // then skip their work instead of failing.
            goodList = list as BdGoodList<T>;          
            ClearEmptyRecordsOnFormClose = true;
        }
        /// <summary>
        /// The controller is always typed for BDGoodListItem, whatever T is. A row of another type
        /// arrives as null.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new BdBisListUiModelController<BDGoodListItem>(Factory, dataRow as BDGoodListItem);
            controller.IsEditMode = true;
            return controller;
        }
     

        protected override MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter)
        {
            return new BdBisItemUiModelForm(descriptorGetter);
        }

      
        

        /// <summary>
        /// Hands the base class the EilNr field of a new row, which SortList also orders by.
        /// </summary>
        protected override DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore newRecord)
        {
            var item = newRecord as BDGoodListItem;
            return item.EilNr;
        }      

        /// <summary>
        /// Sorts ascending by EilNr. For example, rows numbered 3, 1, 2 end up as 1, 2, 3. Rows
        /// with equal numbers compare as 0.
        /// </summary>
        protected override void SortList()
        {
            if (goodList != null)
            goodList.Sort((a, b) => a.EilNr.Value.CompareTo(b.EilNr.Value));
        }

        /// <summary>
        /// Base defaults are applied first. The new row then inherits the list's ListInfoType into
        /// Inftip and ListInfoLangel into Langel, so every row added to a list carries that list's
        /// values.
        /// </summary>
        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            base.SetNewRowValues(newRecord);
            var item = newRecord as BDGoodListItem;
            
            if (goodList != null)
            {
                item.Inftip.Value = goodList.ListInfoType;
                item.Langel.Value = goodList.ListInfoLangel;
            }

        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new BDGoodListItem(Document);
        }


    }
}
