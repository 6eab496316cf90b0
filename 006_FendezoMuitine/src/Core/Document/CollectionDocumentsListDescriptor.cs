/*
 * Shows a one-column list of collection documents, each row wrapping a dispatcher item that the
 * customs module factory supplies. Loading clears the data source and adds one row per item.
 * Opening a row runs that item's first button. The header, filter and footer controls are turned
 * off, and delete does nothing.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Module;
using System;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    public class CollectionDocumentsListDescriptor : UiModelListDescriptor<CollectionDocumentItem>
    {
        #region Constructors
        public CollectionDocumentsListDescriptor(IOrmActionCollection dataSource) : base(dataSource) { }
        #endregion
        #region Protected methods
        protected override void InitializeComponent()
        {
            HasTemporaryItem = false;
            Columns.Add(new UiListColumn(Lang.GetString("Dokumentas")
                , nameof(CollectionDocumentItem.Title)
                 , Klevas.Core.Controls.QueryFieldType.String, 200) 
            { 
                WordWrap = true, 
                IsFullWidthColumn = true 
            });
        }

        protected override IUiGridHeaderControl GetGridHeaderControl() => null;
        protected override IUiGridHeaderControl GetGridFilterControl() => null;
        protected override IUiGridHeaderControl GetGridFooterControl() => null;

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
        }

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            // Returns silently when the row is not a CollectionDocumentItem, or when it has no
            // dispatcher item or no buttons. Only the first button is clicked, and an empty button
            // list makes FirstOrDefault yield null, so nothing runs.
            if (GetOrmEntityRow(uiGridEditOperationType, data) is CollectionDocumentItem collectionDocument)
            {
                var dispacherItem = collectionDocument.DispacherItem;
                if (dispacherItem is null)
                    return;

                var buttons = dispacherItem.Buttons;
                if (buttons is null)
                    return;

                var button = buttons.FirstOrDefault();
                button?.ButtonClick(collectionDocument.DispacherItem, new EventArgs());
            }
        }
        #endregion
        #region Public Methods

        public override void PerformListDataLoad()
        {

            // Each ?. step gives null if the environment, module or factory is missing, or if the
            // factory is not a CustomsModuleFactory.
            var collectionItems = (MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory)?.GetCollectionDocuments();
            
            // Clearing first makes every reload replace the rows instead of appending duplicates.
            DataSource.Clear();
            foreach (var item in collectionItems)
                DataSource.Add(new CollectionDocumentItem(item));

            // The base load runs only after the data source is refilled, so it sees the new rows.
            base.PerformListDataLoad();
        }
        #endregion
    }

    public class CollectionDocumentItem : SimpleDataRow
    {
        public CollectionDocumentItem() { }

        public CollectionDocumentItem(PackageManagerUiDispacherItem dispacherItem)
        {
            DispacherItem = dispacherItem;
        }

        public PackageManagerUiDispacherItem DispacherItem { get; }

        /// <summary>
        /// Falls back to an empty string when there is no dispatcher item, as with the
        /// parameterless constructor.
        /// </summary>
        public string Title => DispacherItem?.Caption ?? string.Empty;
    }
}
