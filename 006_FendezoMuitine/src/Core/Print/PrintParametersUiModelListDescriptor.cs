/*
 * Configures an edit-only grid of print forms grouped by document group. The data source is
 * populated as soon as the descriptor is built, and creating, deleting, cloning and multi-row
 * selection are all switched off. Each row is edited in a modal form. The per-row controller's
 * SetMainFormEvent accepts the last edit form returned by GetUiModelForm, and OnEditEnd saves each
 * row once its edit finishes.
 */
namespace Fendezo.Muitine.Core.Print
{
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Muitine.Core.Print.Settings;
    using System.Drawing;

    public class PrintParametersUiModelListDescriptor : UiModelListDescriptor<PrintForm>
    {
        /// <summary>
        /// Holds the form last built by GetUiModelForm and is read by the SetMainFormEvent handler,
        /// so it stays null until a form has been created.
        /// </summary>
        private UiModelForm editForm = null;
        private PrintDocumentGroupsList printDataSource;

        public PrintParametersUiModelListDescriptor(PrintDocumentGroupsList printDataSource) : base(printDataSource)
        {
            this.printDataSource = printDataSource;

            printDataSource.Populate();

            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanDeleteRows = false;
            CanCloneRecord = false;
            EnableMultipleRowsSelection = false;
        }

        protected override void InitializeComponent()
        {
            HasTemporaryItem = false;
            MustSelectNewRecordRow = true;

            GroupTextAlignment = ContentAlignment.TopLeft;
            EditType = ListEditType.Form;
            IsEditFormModal = true;
            CanReorderColumns = false;
            CanResizeColumns = false;
            
            Columns.Add(new UiListColumn(Lang.GetString("BlankPrintForm"), nameof(PrintForm.Description), QueryFieldType.String, 200, selectable: true) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Printer"), nameof(PrintForm.PrinterName), QueryFieldType.String, 150));
            Columns.Add(new UiListColumn(Lang.GetString("PushDownMM"), nameof(PrintForm.PushDownMM), QueryFieldType.Decimal, 40));
            Columns.Add(new UiListColumn(Lang.GetString("PushRightMM"), nameof(PrintForm.PushRightMM), QueryFieldType.Decimal, 40));
            Columns.Add(new UiListColumn(Lang.GetString("EmptyFromBottomMM"), nameof(PrintForm.EmptySpaceFromBottomInMM), QueryFieldType.Decimal, 40));
            Columns.Add(new UiListColumn(Lang.GetString("KopijuSkaicius"), nameof(PrintForm.PrintCopyCount), QueryFieldType.Decimal, 40));
            Columns.Add(new UiListColumn(Lang.GetString("PaperSize"), nameof(PrintForm.PaperSize), QueryFieldType.String, 40, selectable: true));
            Columns.Add(new UiListColumn(Lang.GetString("MainForm"), nameof(PrintForm.IsMainForm), QueryFieldType.Boolean, 130, selectable: true));
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new PrintParametersListUiModelController(Factory, dataRow as PrintForm);
            // Rows are edited in memory rather than through database-row edit mode, and the
            // explicit Save in OnEditEnd persists them.
            controller.IsEditMode = true;
            controller.IsDatabaseRowEditMode = false;
            controller.SetMainFormEvent += (sender, e) => editForm.OnAcceptClick(this, new System.EventArgs());

            return controller;
        }

        public override bool HasGroups => true;

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }
        /// <summary>
        /// Empty override: delete requests do nothing, which is consistent with CanDeleteRecord and
        /// CanDeleteRows being false.
        /// </summary>
        protected override void DeleteData(Klevas.Core.Controls.Grid.UiGridEditOperationType uiGridEditOperationType, object data, System.Drawing.Rectangle rectangle, bool showDeleteWarning = true)
        {
        }
        /// <summary>
        /// Base end-of-edit handling runs first, then the row is saved immediately.
        /// </summary>
        protected override void OnEditEnd(OrmEntityRowCore row)
        {
            base.OnEditEnd(row);        

            row.Save();
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, System.Collections.Generic.IList<IUiListColumn> columns)
        {
            editForm = base.GetUiModelForm(controller, rectangle, columns);

            return editForm;
        }
    }
}
