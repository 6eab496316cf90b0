/*
 * Defines the grid that lists document-info rows of a document group. It has three columns:
 * sequence number, type text and plain reference. GetController wraps each row in a
 * DocumentInfoGroupUiModelController set to edit mode. GetOrmEntityRow gives the grid a fresh T
 * for new rows, and the existing row for any other operation.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Muitine.IMdas.List
{
    public class DocumentInfoGroupListUiModelListdescriptor<T> : HxDocumentListUiModelDescriptor<T> where T : DocumentInfoGroup, new()
    {
        private DocumentGroup document;

        public DocumentInfoGroupListUiModelListdescriptor(DocumentGroup document, Klevas.Core.Orm.IOrmActionCollection list) : base(document, list)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.String, 40));
            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "TypeText", QueryFieldType.String, 80));
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "ReferencePlain", QueryFieldType.String, 260));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl c = base.GetGridHeaderControl();
            return c;
        }

        protected override IUiModelController GetController(Klevas.Core.Orm.IOrmDataRow dataRow)
        {
            // The "as" cast gives null when the row is not a T, and the controller is then built
            // around null.
            DocumentInfoGroupUiModelController<T> controller = new DocumentInfoGroupUiModelController<T>(Factory, dataRow as T);
            controller.IsEditMode = true;
            return controller;
        }

        protected override Klevas.Core.Orm.OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            DocumentInfoGroup documentInfoGroup = data as DocumentInfoGroup;

            // New operations return a blank T without calling base. Other operations let base run,
            // then return the data cast to DocumentInfoGroup, which is null if the data is some
            // other type.
            if (IsNewOperation(uiGridEditOperationType))
                return new T();
            base.GetOrmEntityRow(uiGridEditOperationType, data);
            return documentInfoGroup;
        }
    }
}
