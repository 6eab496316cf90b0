/*
 * Sets up the grid that edits a list of manifest-item customs data rows. It defines the columns,
 * the add/edit/delete toolbar and how a row is created on Add. It also picks the controller and
 * form that edit a single row. After a delete it renumbers the remaining rows so their sequence
 * numbers stay consecutive from 1.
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
    public class ManifestItemCustomsDataUiModelListDescriptor : ReferenceListUiModelDescriptor<ManifestItemCustomsDataGroup>
    {
        public ManifestItemCustomsDataUiModelListDescriptor(IOrmActionCollection dataSource) : base(dataSource)
        {
            this.EditType = ListEditType.ModelForm;
        }

        /// <summary>
        /// Editing happens inline in the grid with a temporary item. The data columns accept input
        /// only when IsEditMode is set. The sequence column never gets IsEditable, so it is shown
        /// but not marked editable here.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.EditType = ListEditType.Grid;
            this.HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("ColumnSeries"), nameof(ManifestItemCustomsDataGroup.sequenceNumberPlain), QueryFieldType.Integer, 80, true));
            Columns.Add(new UiListColumn(Lang.GetString("MRN"), nameof(ManifestItemCustomsDataGroup.mrnPlain), QueryFieldType.String, 160, !IsEditMode)
            {
                IsEditable = IsEditMode
            });
            Columns.Add(new UiListColumn(Lang.GetString("PrekesNr"), nameof(ManifestItemCustomsDataGroup.goodsItemNumberPlain), QueryFieldType.Integer, 70, !IsEditMode)
            {
                IsEditable = IsEditMode
            });
            Columns.Add(new UiListColumn(Lang.GetString("BrutoKg"), nameof(ManifestItemCustomsDataGroup.grossMassPlain), QueryFieldType.Decimal, 80, !IsEditMode)
            {
                IsEditable = IsEditMode
            });
            Columns.Add(new UiListColumn(Lang.GetString("NetoKg"), nameof(ManifestItemCustomsDataGroup.netMassPlain), QueryFieldType.Decimal, 80, !IsEditMode)
            {
                IsEditable = IsEditMode
            });
            Columns.Add(new UiListColumn(Lang.GetString("PakuociuSk"), nameof(ManifestItemCustomsDataGroup.numberOfPackagesPlain), QueryFieldType.Integer, 80, !IsEditMode)
            {
                IsEditable = IsEditMode
            });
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
        /// Builds a fresh ManifestItemCustomsDataUiModelForm each time and initializes it with the
        /// given controller, passing false.
        /// </summary>
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var form = new ManifestItemCustomsDataUiModelForm();
            form.Initialize(controller, false);

            return form;
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            return new ManifestItemCustomsDataUiModelController(Factory, dataEngine);
        }

        /// <summary>
        /// For Add, the incoming data is ignored and a new row flagged IsNew is returned. Otherwise
        /// data is passed through, and it becomes null if it is not a ManifestItemCustomsDataGroup.
        /// </summary>
        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            var dataRow = data as ManifestItemCustomsDataGroup;
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
            {
                dataRow = new ManifestItemCustomsDataGroup();
                dataRow.IsNew = true;
            }
            return dataRow;
        }

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {

            base.DeleteData(uiGridEditOperationType, data, rectangle, showDeleteWarning);
            // The base delete runs first, so only the surviving rows are renumbered. For example,
            // rows 1,2,3 with row 2 deleted become 1,2, and the grid is then refreshed to show the
            // new numbers.
            var datSource = DataSource.Cast<ManifestItemCustomsDataGroup>();
            var list = datSource.OrderBy(item => item.sequenceNumber.Value).ToList();

            for (int i = 0; i < list.Count; i++)
                list[i].sequenceNumber.Value = i + 1;
            PerformRefreshData();
        }


        /// <summary>
        /// Replaces the collection the grid reads from, for example when the owning document
        /// changes.
        /// </summary>
        public void SetDataSource(IOrmActionCollection dataSource)
        {
            DataSource = dataSource;
        }

    }
}
