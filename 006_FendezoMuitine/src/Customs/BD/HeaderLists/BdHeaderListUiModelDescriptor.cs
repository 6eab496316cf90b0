/*
 * List descriptor for the header lists of a BD document. The constructor keeps the list as a
 * BdHeaderList<T> when it is one, and SortList uses only that reference. The grid allows several
 * rows to be selected at once. Rows are edited in BdHeaderItemUiModelForm through an edit-mode
 * BdHeaderListUiModelController. New rows are BDHeaderListItem objects bound to the same
 * DocumentGroup.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd.Header;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public abstract class BdHeaderListUiModelDescriptor<T> : BdDocumentListUiModelDescriptor<T> where T : BDHeaderListItem, new()
    {
        private readonly Func<IUiModelController, IUiModelDescriptor> descriptorGetter;
        private readonly DocumentGroup document;
        private readonly BdHeaderList<T> headerList;
        public BdHeaderListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list, Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : 
            base(document,list, descriptorGetter)
        {
            this.document = document;
            this.descriptorGetter = descriptorGetter;
            // Null for any other collection type, in which case SortList leaves the list
            // untouched. Empty records are cleared on form close.
            headerList = list as BdHeaderList<T>;
            ClearEmptyRecordsOnFormClose = true;
        }
        /// <summary>
        /// Multiple-row selection is switched on after base initialization, because GridContents is
        /// used here.
        /// </summary>
        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            GridContents.EnableMultipleRowsSelection = true;
        }

        /// <summary>
        /// Null when the group's document is not a BDDocument.
        /// </summary>
        private BDDocument Bd { get { return document.Document as BDDocument; } }

        

        
        /// <summary>
        /// A row that is not a BDHeaderListItem reaches the controller as null.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new BdHeaderListUiModelController(Factory, dataRow as BDHeaderListItem);
            controller.IsEditMode = true;
            return controller;
        }

        protected override MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter)
        {
            return new BdHeaderItemUiModelForm(descriptorGetter);
        }
        
        /// <summary>
        /// Creates the row against the DocumentGroup saved in the constructor. The goods descriptor
        /// instead uses its Document property.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new BDHeaderListItem(document);
        }

        /// <summary>
        /// Hands the base class the EilNr field of a new header row, the same key SortList orders
        /// by.
        /// </summary>
        protected override DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore newRecord)
        {
            var item = newRecord as BDHeaderListItem;
            return item.EilNr;
        }

        

        /// <summary>
        /// Sorts ascending by EilNr. For example, 2, 5, 1 becomes 1, 2, 5.
        /// </summary>
        protected override void SortList()
        {
            if (headerList != null)
                headerList.Sort((a, b) => a.EilNr.Value.CompareTo(b.EilNr.Value)); 
        }
    }
}
