/*
 * Shows BDGood rows as a checkbox choose list with a number column (D321) and a full-width title
 * column. Creating, cloning and editing records are switched off. After the list view first
 * updates, the first N data rows are ticked, where N is the CMR_PrSarKaiVirsSk setting. The
 * isFirsTime flag limits this to once, so later updates keep whatever the user has ticked.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD.Goods;
using System.Linq;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class PresentGoodsListUiModelListDescriptor : UiModelListDescriptor<BDGood>
    {
        /// <summary>
        /// Cleared at the end of the first DefaultSelect and never set back, so pre-selection
        /// happens once per descriptor instance.
        /// </summary>
        bool isFirsTime = true;
        public PresentGoodsListUiModelListDescriptor(Klevas.Core.Orm.IOrmDataRowCollection<BDGood> dataSource)
           : base(dataSource)
        {

            HasTemporaryItem = false;
            CanCloneRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
            IsChooseMode = true;
        }
        protected override void AfterListViewUpdate()
        {
            base.AfterListViewUpdate();
            DefaultSelect();
        }
        protected void DefaultSelect()
        {
            if (!isFirsTime) return;
            // Only UiGridDataRow items count toward the quota. With a setting of 3 and 10 data
            // rows, rows 1–3 are ticked; with fewer data rows than the setting, all of them are
            // ticked; with 0, none are.
            var rows = GridContents.Rows
                .Where(item => item is UiGridDataRow)
                .Take(MuitineApplication.Environment.CustomsModule.CMR_PrSarKaiVirsSk.Value);

            foreach (var row in rows) row.IsSelected = true;

            // CheckSelectedRows runs after the IsSelected flags are set and is skipped when
            // Control is null; the flag is cleared either way.
            Control?.CheckSelectedRows();
            isFirsTime = false;

        }
        protected override void InitializeComponent()
        {
            EditType = ListEditType.Edit;
            EnableMultipleRowsSelection = true;
            ChooseMode = ChooseModeBehavior.UiCheckbox;
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("NrDot"), "D321", QueryFieldType.String, 80));
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("L32PrekesPavadinimas"), "Title", QueryFieldType.String, 400) { IsFullWidthColumn = true });
        }

        protected override IUiGridHeaderControl GetGridFilterControl() => null;

        protected override IUiGridHeaderControl GetGridFooterControl() => null;

        protected override IUiGridHeaderControl GetGridHeaderControl() => null;

        protected override IUiGridHeaderControl GetPickerFilterControl() => null;
    }
}
