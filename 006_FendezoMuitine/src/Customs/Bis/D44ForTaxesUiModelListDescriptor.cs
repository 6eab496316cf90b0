/*
 * Shows RequiredTaxesDocument rows in an in-place edited grid. Rows cannot be created, cloned or
 * kept as temporary items, so only rows already in the list can be edited. The columns are an
 * include-in-D44 flag, a name chosen from a combo of the row's possible document types, a
 * reference number and an issue date. Each row gets its own ProducedDocumentsUiModelController in
 * edit mode.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bis;
using Fendezo.Muitine.Resources;
using System;
using System.Collections.Generic;
using System.Text;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Muitine.Customs.Bis
{
    public class D44ForTaxesUiModelListDescriptor : BdBisListUiModelDescriptor<RequiredTaxesDocument>
    {
        private DocumentGroup document;

        public D44ForTaxesUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            CanCloneRecord = false;
            IsAutomaticNewRecordMode = false;
            HasTemporaryItem = false;
            CanCreateNewRecord = false;

            EditType = ListEditType.CellsEditable;

            Columns.Add(new UiListColumn(Lang.GetString("ItrauktiI44"), nameof(RequiredTaxesDocument.IncludedD44), QueryFieldType.Entry, 50, false)
            {
                IsEditable = true,
                IsSortable = false,
            });

            Columns.Add(new UiListColumn(Lang.GetString("Pavad"), nameof(RequiredTaxesDocument.IPAVADText), QueryFieldType.ReferenceEntry, 60, false)
            {
                BindableControlGetter = cellInfo => GetDocumentPicker(cellInfo),

            });
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(RequiredTaxesDocument.ReferencePlain), QueryFieldType.ReferenceEntry, 200)
            {
                IsEditable = true,
                IsSortable = false
            });
            Columns.Add(new UiListColumn(Lang.GetString("MrnData"), nameof(RequiredTaxesDocument.IssueDatePlain), QueryFieldType.Date, 120)
            {
                IsEditable = true,
                IsSortable = false
            });
        }

        /// <summary>
        /// Builds the combo entries from the row's PossibleDocuments, each cast to
        /// ProducedDocument. Each entry uses the document's Type, and its getter returns that same
        /// Type. Two documents of the same type give two identical entries, and an empty
        /// PossibleDocuments gives an empty combo.
        /// </summary>
        IUiBindableControl GetDocumentPicker(UiGridCell cellInfo)
        {
            var item = (cellInfo?.Row as UiGridDataRow)?.Data as RequiredTaxesDocument;

            var documents = new List<EnumerationItem>();
            foreach (var document in item.PossibleDocuments)
                documents.Add(new EnumerationItem(((ProducedDocument)document).Type, sender => ((ProducedDocument)document).Type));

            var picker = new EnumComboBoxUiModelPicker(documents);

            picker.Initialize(Factory);
            var ret = picker.GetControl() as IUiBindableControl;
            return ret;
        }

        /// <summary>
        /// Adds nothing beyond the base edit handling.
        /// </summary>
        protected override void OnCellDirectEdit(UiGridCell item)
        {
            base.OnCellDirectEdit(item);
        }


        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var ret = new ProducedDocumentsUiModelController(Factory, dataRow as RequiredTaxesDocument);
            ret.IsEditMode = true;
            return ret;
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new RequiredTaxesDocument(Document);
        }


    }
}
