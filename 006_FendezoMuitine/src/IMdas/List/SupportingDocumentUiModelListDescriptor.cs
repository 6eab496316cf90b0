/*
 * Describes the grid of supporting documents for a document group: five columns, a
 * SupportingUiModelController per row for editing, and the entity row to use for each edit
 * operation. Each column's data-source name except sequenceNumber matches a branch in
 * SupportingUiModelController.GetControlByDataSource; sequenceNumber matches none, so that method
 * returns null for it.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.Hx;
using System.Collections.Generic;
using System.Text;

namespace Fendezo.Muitine.IMdas.List
{
    public class SupportingDocumentUiModelListDescriptor : HxDocumentListUiModelDescriptor<DocumentInfoGroup>
    {
        private DocumentGroup document;

        public SupportingDocumentUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.Text, 40));
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Tipas"), "TypeText", QueryFieldType.Text, 80));
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Numeris"), "ReferencePlain", QueryFieldType.Text, 260));
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("GaliojimoData"), "dateOfValidity", QueryFieldType.Date, 80));
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("OtherNumber"), "documentLineItemNumber", QueryFieldType.Integer, 80));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl result = base.GetGridHeaderControl();

            return result;
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // A row that is not a DocumentInfoGroup reaches the controller as null.
            SupportingUiModelController controller = new SupportingUiModelController(Factory, dataRow as DocumentInfoGroup);
            controller.IsEditMode = true;
            return controller;
        }

        /// <summary>
        /// A new row (add, insert, ...) always gets a fresh empty DocumentInfoGroup and ignores the passed data; other
        /// operations run the base step and then return the passed row itself, which is null when
        /// the data is not a DocumentInfoGroup.
        /// </summary>
        protected override OrmEntityRowCore GetOrmEntityRow(Klevas.Core.Controls.Grid.UiGridEditOperationType uiGridEditOperationType, object data)
        {
            DocumentInfoGroup value = data as DocumentInfoGroup;
            if (IsNewOperation(uiGridEditOperationType)) return new DocumentInfoGroup();
            else
            {
                // The base result is discarded; only its side effects, if any, remain.
                base.GetOrmEntityRow(uiGridEditOperationType, data);
                return value;
            }

        }
    }
}
