/*
 * Edits the tax rows of a BD good as an editable grid with five fixed, headerless columns over a
 * TaxesList. Row editing goes through BdBisTaxesUiModelController and BdBisTaxesUiModelForm. New
 * rows get a tax code from a computed tax plan. The '+' key inserts a row at the selected row's
 * EilNr and renumbers the rest, and finished edits of rows tied to a BD recompute the list totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class TaxesUiModelListDescriptor : BdBisListUiModelDescriptor<ManualTaxItem>
    {
        TaxesList srcList;
        /// <summary>
        /// SetNewRowValues captures this record, and AfterEditData uses it to place the row
        /// inserted with '+'.
        /// </summary>
        TaxesItem insertedRecord;
        public TaxesUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, BDTemporaryListItem tempItemDataSource, string langel)
            : this(document, list)
        {
            this.tempItemDataSource = tempItemDataSource;
            this.langel = langel;
        }
        BDTemporaryListItem tempItemDataSource = null;
        string langel = "";
        /// <summary>
        /// Set by the '+' key handler; selectedRowIdBeforeInsert is 0 when no row was selected.
        /// </summary>
        bool insertingRecord = false;
        int selectedRowIdBeforeInsert = 0;

        public TaxesUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list, null)
        {
            // The list must be a TaxesList, otherwise this cast throws.
            srcList = (TaxesList)list;
        }
        
        protected override void InitializeComponent()
        {
            HasTemporaryItem = true;
            MustSelectNewRecordRow = false;
            IsActiveRowHighlightMode = false;
            GroupTextAlignment = ContentAlignment.TopLeft;
            EditType = ListEditType.EditableCells;
            GridContents.HideHeaderRow = true;
            GridContents.HasGridLines = true;
            GridContents.HideRowHeader = true;
            GridContents.SelectedBackColor = Color.FromArgb(0, UiSystem.Instance.Factory.UserInterface.HighlightColor);
            GridContents.IsFocusedOnLeave = true;

            HasGridLines = true;
            CanDeleteRecord = true;
            CanDeleteRows = true;

            EnableMultipleRowsSelection = false;
            Columns.Add(new UiListColumn("", "MTipas", QueryFieldType.RowType, 40));
            Columns.Add(new UiListColumn("", "MPagr", QueryFieldType.FormattedString, 99));
            Columns.Add(new UiListColumn("", "MNorma", QueryFieldType.FormattedString, 99));
            Columns.Add(new UiListColumn("", "MSuma", QueryFieldType.Currency, 100));
            Columns.Add(new UiListColumn("", "MBudas", QueryFieldType.RowType, 25));

        }
        
        protected override IUiList GetListControl()
        {
            var control = Factory.UserInterface.Lists.EditableList;
            control.CanResizeColumns = false;
            control.CanReorderRows = false;
            return control;
        }
        
        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var modelForm = new BdBisTaxesUiModelForm();
            modelForm.Initialize(controller, false);
            return modelForm;
        }
        
        protected override void OnEditEnd(OrmEntityRowCore row)
        {
            base.OnEditEnd(row);
            var taxItem = row as TaxesItem;
            // Totals are recalculated only for TaxesItem rows that have a Bd set.
            if (taxItem != null && taxItem.Bd != null)
            {
                srcList.CalculateTotals();
            }
        }
        
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var contr = new BdBisTaxesUiModelController(Factory, dataRow as TaxesItem);
            contr.IsEditMode = true;
            return contr;
        }

        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            base.OnDeleteRecord(sender, e);

            // Only the first deleted row is passed on to OnDeleteData.
            if (e != null 
                && e.DataRows != null 
                && e.DataRows.FirstOrDefault() != null)
            {
                OnDeleteData(e.DataRows.FirstOrDefault().Data as OrmEntityRowCore);
            }
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            var row = new ManualTaxItem(Document);
            try
            {
                // The tax plan is computed for the list's good, and the new row takes the code at
                // index DataSource.Count: with 2 rows and a 4-entry plan it gets entry 2, and with
                // 4 rows it keeps no preset code. Any failure is swallowed and the row is returned
                // as created.
                TaxesPlanDataCreator taxPlanDataCreator = TaxesPlanDataCreator.Factory(srcList.Good, TaxesCalculatorMode.Normal, null, null);
                taxPlanDataCreator.Run();
                if (DataSource.Count < taxPlanDataCreator.TaxesTable.Count)
                    row.TaxCode.Value = taxPlanDataCreator.TaxesTable[DataSource.Count].mokest;
            }
            catch
            {

            }

            return row;
        }

        public event EventHandler OnAfterEditData;

        protected override void OnKeyPressed(object sender, EventArgs e)
        {
            base.OnKeyPressed(sender, e);
            KeyPressedEventArgs k = e as KeyPressedEventArgs;
            if (k != null && k.KeyPressedChar == "+")
            {
                // Remembers the selected row's EilNr before inserting, then opens the insert
                // editor with that row's data.
                insertingRecord = true;
                selectedRowIdBeforeInsert = (GridContents.SelectedRow?.Data as TaxesItem)?.EilNr.Value ?? 0;
                EditData(UiGridEditOperationType.Insert, GridContents.SelectedRow?.Data, null);
            }
        }

        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            base.SetNewRowValues(newRecord);
            insertedRecord = newRecord as TaxesItem;
        }

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            base.EditData(uiGridEditOperationType, data, e);
            AfterEditData();
        }

        private void AfterEditData()
        {
            // Renumbers rows after a '+' insert: with EilNr 1, 2, 3 and row 2 selected, rows 2 and
            // 3 become 3 and 4 and the new row takes 2. The event below fires after every edit,
            // whether or not it was an insert.
            if (insertedRecord != null && insertingRecord)
            {
                foreach (var i in DataSource)
                {
                    if (i != insertedRecord && ((TaxesItem)i).EilNr.Value >= selectedRowIdBeforeInsert)
                        ((TaxesItem)i).EilNr.Value = ((TaxesItem)i).EilNr.Value + 1;
                }
                insertedRecord.EilNr.Value = selectedRowIdBeforeInsert;
                insertingRecord = false;
            }
            OnAfterEditData?.Invoke(this, new EventArgs());
        }

    }

}
