/*
 * Describes the grid of release details for one release: its columns, which cells can be edited,
 * how cells are coloured and which editor each cell gets. InitializeComponent builds the columns
 * around one shared ReleaseAmountEditUiModelController. That controller's split event and the
 * header strip button both split the selected detail and reload the list. An edited amount is
 * checked against its storage's amount left to release, and any excess is taken from the storage's
 * detail with sequence number 1. Key handling raises LastCellExited when the user leaves the last
 * editable column on the last row, and KPN cells open a picker on F3 or Ctrl+F3.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Warehouse
{
    public class ReleaseAmountListUiModelDescriptor : BdDocumentListUiModelDescriptor<MsReleaseDetail>
    {
        /// <summary>
        /// Null when the list passed in is not an OrmEntity&lt;MsReleaseDetail&gt;. The amount
        /// check, splitting and sorting all work on this list.
        /// </summary>
        private OrmEntity<MsReleaseDetail> releaseDetailList;

        public ReleaseAmountListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {
            this.releaseDetailList = list as OrmEntity<MsReleaseDetail>;
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            this.IsCellSelectionMode = true;
            this.GridContents.GetCellFormatDelegate = item => GetCellFormat(item);
        }

        /// <summary>
        /// The released colour is checked first, so a cell of a detail released more than once in
        /// the same head gets IndianRed even in a column that would be grey.
        /// </summary>
        private CellFormat GetCellFormat(object item)
        {
            CellFormat cellFormat = new CellFormat();
            if (CellMustBeAsAlreadyReleased(item))
                cellFormat = new CellFormat(null, Color.IndianRed, null);
            else if (CellMustBeGray(item))
                cellFormat = new CellFormat(null, Color.LightGray, null);

            return cellFormat;
        }

        public event EventHandler LastCellExited;

        protected override IUiControl GetControl(CreateUiContainerDelegate getUiContainer)
        {
            var control = base.GetControl(getUiContainer);
            var grid = this.Control;
            if (grid != null)
                grid.KeyPressed += (sender, e) =>
                {
                    // Fires only when the key press lands with the last row selected and the
                    // selection on the column right after the last editable one.
                    if (e is KeyPressedEventArgs args && LastRowSelected && LastEditableColumnExited)
                        OnLastCellExited();
                };
            return control;
        }

        private void OnLastCellExited()
        {
            LastCellExited?.Invoke(this, null);
        }

        /// <summary>
        /// On an empty grid both sides can be null, so this also reads true when no row is
        /// selected.
        /// </summary>
        private bool LastRowSelected => this.GridContents.Rows.LastOrDefault() == this.GridContents.SelectedRow;

        private bool LastEditableColumnExited
        {
            get
            {
                try
                {
                    var lastEditableColumn = this.GridContents.Columns.LastOrDefault(c => c.IsEditable);
                    var lastEditableIndex = lastEditableColumn == null ? -1 : this.GridContents.Columns.IndexOf(lastEditableColumn);

                    // Example: with columns 0 to 8 and the last editable at index 7, Count 9 >= 9
                    // holds, and the result is true only if column 8 is selected. If the last
                    // editable column is the final one, there is no column after it and the result
                    // is false.
                    if (lastEditableIndex != -1 && this.GridContents.Columns.Count >= lastEditableIndex + 2 &&
                        this.GridContents.Columns[lastEditableIndex + 1] == this.GridContents.SelectedColumn)
                        return true;
                }
                catch
                { }

                // Also reached when reading the columns throws, so a failure counts as not exited.
                return false;
            }
        }

        private bool CellMustBeGray(object item)
        {
            // AdditionalAmount escapes grey only for rows with an additional unit. Every column
            // outside the list below is grey, including MeasurementUnit and the amount-left
            // columns.
            var column = (item as UiGridCell)?.Column?.DataSource;
            if (column == "AdditionalAmount" && CellHasAdditionalUnits(item))
                return false;
            return !Utilities.InList(column, "CommodityCodeString", "DescriptionString", "Amount", "StatisticalValue", "SplitButtonLink");
        }

        private bool CellMustBeAsAlreadyReleased(object item)
        {
            var data = ((item as UiGridCell)?.Row as UiGridDataRow)?.Data as MsReleaseDetail;
            // A cell without a MsReleaseDetail row is never marked released.
            return data?.MoreThatOneReleaseOfDetailInSameHead ?? false;
        }

        private bool CellHasAdditionalUnits(object item)
        {
            var row = ((item as UiGridCell)?.Row as UiGridDataRow);
            return !string.IsNullOrEmpty((row?.Data as MsReleaseDetail)?.AdditionalMeasurementUnit);
        }

        /// <summary>
        /// Read twice in InitializeComponent to decide whether the three additional-unit columns
        /// exist, which makes the grid 10 columns wide instead of 7.
        /// </summary>
        private bool ShowAdditionalUnitColumns => (DataSource as IEnumerable<MsReleaseDetail>).Any(it => !string.IsNullOrEmpty(it.AdditionalMeasurementUnit));

        /// <summary>
        /// Lets a caller see whether any row repeats a release of the same detail within one head;
        /// false when there is no data source.
        /// </summary>
        public bool TryingToReleaseSameDetails => (DataSource as IEnumerable<MsReleaseDetail>)?.Any(it => it.MoreThatOneReleaseOfDetailInSameHead) ?? false;

        /// <summary>
        /// Grid-level create, delete, clone and edit are all turned off. Whether a cell edits is
        /// decided by its column's control. A single controller, built on a new empty
        /// MsReleaseDetail, supplies the KPN, description and amount editors for every row, and its
        /// SplitDetail event is routed to this list's SplitDetail.
        /// </summary>
        protected override void InitializeComponent()
        {
            GridContents.IgnoreFirstEditableCellSelect = false;
            GridContents.CheckIfColumnIsEditableByItsControl = true;
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanDeleteRows = false;
            CanCloneRecord = false;
            CanEditRecord = false;

            this.EditType = ListEditType.NoEdit;

            var controller = GetController(GetNewOrmEntityRow() as MsReleaseDetail) as ReleaseAmountEditUiModelController;
            controller.SplitDetail += SplitDetail;

            this.Columns.Add(new UiListColumn(Lang.GetString("ConsignNo"), "ConsignmentNumber", QueryFieldType.QueryFieldString, 80, true));
            this.Columns.Add(new UiListColumn(Lang.GetString("KpnKodas"), "CommodityCodeString", QueryFieldType.QueryFieldString, 65, false, null, cellInfo => GetKPNtextBox(controller, GetItem(cellInfo)?.CommodityCode)) { IsEditable = true });
            this.Columns.Add(new UiListColumn(Lang.GetString("PrekesPavadinimas"), "DescriptionString", QueryFieldType.QueryFieldString, 245, false, null, cellInfo => GetTextBox(controller, GetItem(cellInfo)?.Description)) { IsFullWidthColumn = true, IsEditable = true });
            this.Columns.Add(new UiListColumn(Lang.GetString("MeasUnits"), "MeasurementUnit", QueryFieldType.QueryFieldString, 60, true) { IsEditable = false, IsReadOnly = true });
            this.Columns.Add(new UiListColumn(Lang.GetString("AmountToRelease"), "Amount", QueryFieldType.QueryFieldDecimal, 100, false, null, cellInfo => GetQuantityBox(controller, GetItem(cellInfo)?.Total.Amount)) { IsEditable = true });
            if (ShowAdditionalUnitColumns)
            {
                this.Columns.Add(new UiListColumn(Lang.GetString("PapildomasMato"), "AdditionalMeasurementUnit", QueryFieldType.QueryFieldString, 85, true, Factory.UserInterface.TextBoxes.ViewTextBox, cellinfo => Factory.UserInterface.TextBoxes.ViewTextBox) { IsEditable = false, IsReadOnly = true });
                this.Columns.Add(new UiListColumn(Lang.GetString("AdditionalAmountToRelease"), "AdditionalAmount", QueryFieldType.QueryFieldDecimal, 100, false, Factory.UserInterface.TextBoxes.ViewTextBox, cellinfo => Factory.UserInterface.NumberBoxes.QuantityTextBox) { IsEditable = true });
            }
            this.Columns.Add(new UiListColumn(Lang.GetString("StatisticalValue"), "StatisticalValue", QueryFieldType.QueryFieldMoney, 100, false, null, cellinfo => Factory.UserInterface.MoneyBoxes.MoneyValueTextBox) { IsEditable = true });
            this.Columns.Add(new UiListColumn(Lang.GetString("AmountLeftToRelease"), "AmountLeftToReleaseInBuffer", QueryFieldType.QueryFieldDecimal, 80, true) { IsEditable = false, IsReadOnly = true });
            if (ShowAdditionalUnitColumns)
                this.Columns.Add(new UiListColumn(Lang.GetString("AmountLeftToReleaseAddUnits"), "AdditionalAmountLeftToReleaseInBuffer", QueryFieldType.QueryFieldDecimal, 100, true, Factory.UserInterface.TextBoxes.ViewTextBox, cellinfo => Factory.UserInterface.TextBoxes.ViewTextBox) { IsEditable = false, IsReadOnly = true });
        }

        private IUiBindableControl GetQuantityBox(ReleaseAmountEditUiModelController controller, DocumentItemBase<decimal> amount)
        {
            // The check is attached to the row's amount item, not to the returned box, so it runs
            // whenever that amount changes before validation.
            amount.ValueChangedBeforeValidation += (sender, e) =>
            {
                var activeReleaseDetail = amount?.Parent?.Parent as MsReleaseDetail;
                var otherDetails = this.releaseDetailList.Where(it => it.Storage == activeReleaseDetail?.Storage && it != activeReleaseDetail);
                // The parent is the storage's detail with sequence number 1; when the edited
                // detail is itself number 1, it is its own parent.
                var parentDetail = activeReleaseDetail.SequenceNumber.Value == 1 ? activeReleaseDetail : otherDetails.FirstOrDefault(it => it.SequenceNumber.Value == 1);
                var amountSum = otherDetails.Sum(it => it.Amount);
                decimal newSum = amountSum + amount.Value;

                // Example: left to release 100, parent 60, edited detail typed 70. The sum 130
                // exceeds 100, and otherAmount is 100 - 60 = 40. Since 70 <= 100, the parent drops
                // by 70 - 40 to 30. A typed 120 instead sets the parent to 0 and caps the edit at
                // 100. No adjustment is made while the parent already holds 0.
                if (newSum > activeReleaseDetail?.Storage?.LeftToRelease.Amount.Value && (parentDetail?.Amount ?? decimal.Zero) > decimal.Zero)
                {
                    var parentAmount = parentDetail.Amount;
                    var otherAmount = activeReleaseDetail.Storage.LeftToRelease.Amount.Value - amountSum;
                    if (amount.Value > (parentAmount + otherAmount))
                    {
                        parentDetail.Amount = 0;
                        amount.Value = parentAmount + otherAmount;
                    } 
                    else
                        parentDetail.Amount -= amount.Value - otherAmount;

                    // Reloads so the grid shows the parent's changed amount.
                    this.PerformListDataLoad();
                }
            };
            return this.Factory.UserInterface.NumberBoxes.QuantityTextBox;
        }

        private void SplitDetail(object sender, EventArgs e)
        {
            var item = this.GridContents?.SelectedRow?.Data as MsReleaseDetail;
            if (item != null)
            {
                var newDetail = item.SplitDetail();
                releaseDetailList.Add(newDetail);
                // OrderBy is stable, so the new detail lands after the existing details of its
                // storage.
                var orderedList = releaseDetailList.OrderBy(it => it.Storage.SequenceNumber.Value).ToList();
                // The ordering is built into a copy first, then written back in place, so the list
                // object the descriptor holds stays the same.
                releaseDetailList.Clear();
                releaseDetailList.AddRange(orderedList);
                this.PerformListDataLoad();
            }
        }

        private MsReleaseDetail GetItem(UiGridCell cellInfo) => (cellInfo?.Row as UiGridDataRow)?.Data as MsReleaseDetail;

        private IUiBindableControl GetSplitButtonControl(IUiModelController controllerInterface) => (controllerInterface as ReleaseAmountEditUiModelController)?.SplitButtonLink;

        private IUiBindableControl GetTextBox(IUiModelController controllerInterface, Fendezo.Muitine.Core.Document.IDocument documentItem)
        {
            var control = (controllerInterface as ReleaseAmountEditUiModelController)?.GetDocumentTextBox(documentItem);
            control.IsEditMode = documentItem.IsEditable;
            return control;
        }

        private IUiBindableControl GetKPNtextBox(ReleaseAmountEditUiModelController controller, WarehouseCommodityItem commodityCode)
        {
            var control = controller.GetDocumentFormattedTextBox(commodityCode, "9999.99.99", false, 0, 80);
            control.KeyUpped += (sender, e) => KpnCodeKeyPressed(control, e);
            return control;
        }

        private void KpnCodeKeyPressed(object sender, EventArgs e)
        {
            var args = e as KeyPressedEventArgs;

            // Ctrl swaps the two picker types. Which one plain F3 uses depends on whether the core
            // module flag equals 1.
            if (args.KeyPressedChar == "F3" && !args.Control)
                ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.ByEenAndGncKeys : KpnPickerType.ByEenKey);
            if (args.KeyPressedChar == "F3" && args.Control)
                ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.ByEenKey : KpnPickerType.ByEenAndGncKeys);
        }

        private void ShowKpnForm(object sender, KpnPickerType pickerType)
        {
            var formButton = sender as IUiBindableControl;
            var kpnCode = (formButton?.BindingObject as MsReleaseDetail)?.CommodityCode;

            if (formButton == null || kpnCode == null)
                return;

            // Writes the box's current text into the bound item before validation runs;
            // UpdateBinding afterwards refreshes the box from the item.
            formButton.WriteBinding();

            kpnCode.MustShowForm = true;
            kpnCode.PickerType = pickerType;
            kpnCode.Validate();

            formButton.UpdateBinding();

            kpnCode.ChangedUnit();
        }

        protected override IUiGridHeaderControl GetGridFilterControl() => null;

        protected override IUiGridHeaderControl GetGridFooterControl() => null;

        protected override MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) => null;

        protected override OrmEntityRowCore GetNewOrmEntityRow() => new MsReleaseDetail();

        protected override DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore record) => (record as MsReleaseDetail)?.SequenceNumber;

        /// <summary>
        /// Orders by the detail's own sequence number, while SplitDetail orders by the storage's.
        /// </summary>
        protected override void SortList() => this.releaseDetailList.Sort((a, b) => a.SequenceNumber.Value.CompareTo(b.SequenceNumber.Value));

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var control = base.GetGridHeaderControl();

            // The split strip button is added only when the warehouse setting does not allow
            // releasing one detail multiple times.
            if (!MuitineApplication.Environment.WarehouseModule.CanReleaseOneDetailMultipleTimes.Value && control != null)
                control.AddStripButton(Fendezo.Framework.Resources.BitmapResources.PlusAdd, (sender, e) =>
                {
                    SplitDetail(sender, e);
                }, Lang.GetString("Split"));

            return control;
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new ReleaseAmountEditUiModelController(Factory, dataRow as MsReleaseDetail);
            // Each controller starts in edit mode, so the cell editors it hands out accept input.
            controller.IsEditMode = true;
            return controller;
        }

        public override void OnCloseAction()
        {
            // Reloads before the base close action runs.
            PerformListDataLoad();
            base.OnCloseAction();
        }

        /// <summary>
        /// InitializeComponent sets EditType to NoEdit, so every column ends up unsortable and the
        /// rows keep their sequence order.
        /// </summary>
        protected override void AfterInitializeComponent()
        {
            if (this.EditType == ListEditType.NoEdit)
            {
                foreach (var col in this.Columns)
                    col.IsSortable = false;
            }
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            // Posting queues the focus and the active-cell change on the UI context, so they run
            // after the current shown handler returns.
            UiSystem.Context.Post(sender =>
            {
                this.Control.Focus(true);
                this.Control.ActiveCell = new Point(5, 1);
            }, null);
        }
    }
}
