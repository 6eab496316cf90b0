/*
 * Shows manifest items as a grid in which each row is edited in a dialog, and keeps their item
 * numbers running from 1 upward. A new row is numbered one past the current row count. After a
 * delete, the remaining rows are sorted by their old numbers and numbered again. The dialog's
 * controller is built from the row's transport document data, not from the row itself. The header
 * toolbar offers only Add and Print, and no filter or footer control is supplied.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.MessageForms
{
    public class ManifestItemTransportDocumentDataListDescriptor : UiModelListDescriptor<ManifestItemGroup>
    {
        #region Constructors

        public ManifestItemTransportDocumentDataListDescriptor(IOrmActionCollection dataSource): base(dataSource)
        {
            // Dialog editing makes the grid call GetUiModelForm, so rows are changed in a separate
            // form rather than inline.
            EditType = ListEditType.Dialog;
        }

        #endregion

        #region UiModelListDescriptor implementation

        protected override void InitializeComponent()
        {
            HasTemporaryItem = true;

            Columns.Add(new UiListColumn(Lang.GetString("Nr"), "manifestItemNumber", QueryFieldType.String, 30, false));
            Columns.Add(new UiListColumn(Lang.GetString("TranspDok"), "TransportDocumentReference", QueryFieldType.String, 120, false));
            Columns.Add(new UiListColumn(Lang.GetString("BrutoKg"), "GrossMass", QueryFieldType.Money, 80, false));
            Columns.Add(new UiListColumn(Lang.GetString("PrekAprasymas"), "DescriptionOfGoods", QueryFieldType.String, 300, false) { IsFullWidthColumn = true, WordWrap = true});
            Columns.Add(new UiListColumn(Lang.GetString("PackageType"), "TypeOfPackages", QueryFieldType.String, 50, false));
            Columns.Add(new UiListColumn(Lang.GetString("PakKiekis"), "NumberOfPackages", QueryFieldType.Number, 80, false));
            Columns.Add(new UiListColumn(Lang.GetString("ZenklNr"), "ShippingMarks", QueryFieldType.String, 100, false));
            Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "HarmonisedSystemSubheadingCode", QueryFieldType.String, 100, false));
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
            IUiGridHeaderControl control = Factory.UserInterface.Lists.GridHeaderControl;
            control.ToolbarControls = QueryToolbarControls.Add | QueryToolbarControls.Print;
            return control;
        }

        /// <summary>
        /// The rectangle and columns are ignored, and the same form type is always returned. The
        /// second argument to Initialize is passed as false.
        /// </summary>
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            HxGoodsItemFromManifestUiModelForm form = new HxGoodsItemFromManifestUiModelForm();
            form.Initialize(controller, false);
            return form;
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            var item =  dataEngine as ManifestItemGroup;
            // If the row is not a ManifestItemGroup, item is null and the controller gets null
            // data.
            return new HxGoodsItemUiModelController(Factory, item?.TransportDocumentData);
        }

        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            ManifestItemGroup group = data as ManifestItemGroup;
            if (uiGridEditOperationType == UiGridEditOperationType.New)
            {
                group = new ManifestItemGroup();
                // For example, with three rows the new row gets number 4. This relies on the
                // existing rows already being numbered 1..n.
                group.manifestItemNumber.Value = DataSource.Count + 1;
                group.IsNew = true;

            }
            else
            {
                // The base call's return value is not used, and the existing group is returned. An
                // item number of 0 is raised to 1.
                base.GetOrmEntityRow(uiGridEditOperationType, data);
                if (group.manifestItemNumber.Value == 0) group.manifestItemNumber.Value = 1;
            }
            return group;
        }

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
            // For example, with rows 1, 2, 3 and 4, deleting 2 leaves 1, 3 and 4, which are
            // renumbered to 1, 2 and 3. The grid is then refreshed to show the new numbers.
            base.DeleteData(uiGridEditOperationType, data, rectangle, showDeleteWarning);
            var groups = DataSource.Cast<ManifestItemGroup>();
            var sortedGroups = groups.OrderBy(item => item.manifestItemNumber.Value).ToList();
            for (int i = 0; i < sortedGroups.Count; i++) sortedGroups[i].manifestItemNumber.Value = i + 1;
            PerformRefreshData();
        }
        #endregion
    }
}
