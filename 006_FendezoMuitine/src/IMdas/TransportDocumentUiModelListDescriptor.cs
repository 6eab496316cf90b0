/*
 * Sets up the inline grid for transport document references, with a type column and a full-width
 * reference number column. It creates new rows on Add and gives each row an edit-mode controller.
 * After a delete it renumbers the remaining rows from 1.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;


namespace Fendezo.Muitine.IMdas
{
    public class TransportDocumentUiModelListDescriptor : ReferenceListUiModelDescriptor<TransportDocumentInfoGroup>
    {
        public TransportDocumentUiModelListDescriptor(IOrmActionCollection dataSource) : base(dataSource)
        {
            this.EditType = ListEditType.ModelForm;
        }

        protected override void InitializeComponent()
        {
            this.EditType = ListEditType.Grid;
            this.HasTemporaryItem = true;
            var controller = GetController(new TransportDocumentInfoGroup());
            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), nameof(TransportDocumentInfoGroup.typePlain),
                QueryFieldType.String, 50, !IsEditMode,
                bindableControlGetter: (UiGridCell cellInfo) => (controller as TransportDocumentUiModelController).TypePicker)
            {
                IsEditable = IsEditMode,
            });
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(TransportDocumentInfoGroup.ReferencePlain), QueryFieldType.String, 400, !IsEditMode)
            {
                IsEditable = IsEditMode,
                IsFullWidthColumn = true
            });

        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // The cast yields null when dataRow is not a TransportDocumentInfoGroup. IsEditMode is
            // forced on so the row's controls are editable.
            var transportDocumentController = new TransportDocumentUiModelController(Factory, (dataRow as TransportDocumentInfoGroup));
            transportDocumentController.IsEditMode = true;
            return transportDocumentController;
        }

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
            var control = Factory.UserInterface.Lists.GridHeaderControl;
            control.ToolbarControls = QueryToolbarControls.Add | QueryToolbarControls.Edit | QueryToolbarControls.Delete;
            return control;
        }

        /// <summary>
        /// Returns no model form, so this list supplies no separate edit form.
        /// </summary>
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            return null;
        }


        /// <summary>
        /// For Add, a new row flagged IsNew replaces whatever was passed in. Otherwise data is
        /// returned as is, or null if it is of another type.
        /// </summary>
        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            var dataRow = data as TransportDocumentInfoGroup;
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
            {
                dataRow = new TransportDocumentInfoGroup();
                dataRow.IsNew = true;
            }
            return dataRow;
        }

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
            base.DeleteData(uiGridEditOperationType, data, rectangle, showDeleteWarning);
            // Only the rows left after the base delete are renumbered by current order, so for
            // example 1,3,4 becomes 1,2,3, and the grid is then refreshed.
            var datSource = DataSource.Cast<TransportDocumentInfoGroup>();
            var list = datSource.OrderBy(item => item.sequenceNumber.Value).ToList();

            for (int i = 0; i < list.Count; i++)
                list[i].sequenceNumber.Value = i + 1;
            PerformRefreshData();
        }

    }
}
