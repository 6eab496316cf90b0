/*
 * A grid of MIF expense rows over mifData.Rows. InitializeComponent sets the edit rules from the
 * declaration type D001 and the data level, then defines the columns. The row factories create
 * MIFRow objects bound to the good or the document and mark new rows. A delete is validated first.
 * ListEditEnd is raised after each edit.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;
using System.Drawing;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    public class MIFUiModelListDescriptor : BdTemporaryListUiModelDescriptor<MIFRow>
    {
        private readonly MIFData mifData;

        public MIFUiModelListDescriptor(DocumentGroup document,
                                        MIFData mifData)
            : base(document, mifData.Rows, null)
        {
            this.mifData = mifData;
        }

        /// <summary>
        /// Rules: "IM" with declaration data, or with a good that is not distributed, is editable
        /// with an automatic new-record row. "EK" under the same condition is editable but allows
        /// no new rows, no deletes and no temporary item. Anything else is view-only. Declaration
        /// data without distribution also sets IsEditMode false. IMDAS lists show IMDASCode at
        /// width 45; other lists show MifCode at width 82. The Name column fills the remaining
        /// width and wraps.
        /// </summary>
        protected override void InitializeComponent()
        {
            if (this.mifList.Bd.Header.D001.Value == "IM" && (!this.mifList.IsGoodData || this.mifList.IsGoodData && mifData.DistributeToGoods == false))
            {
                this.IsAutomaticNewRecordMode = true;
                this.EditType = ListEditType.EditAndView;
            }
            else if (this.mifList.Bd.Header.D001.Value == "EK" && (!this.mifList.IsGoodData || this.mifList.IsGoodData && mifData.DistributeToGoods == false))
            {
                this.EditType = ListEditType.EditAndView;
                this.HasTemporaryItem = false;
                this.CanCreateNewRecord = false;
                this.CanDeleteRecord = false;
            }
            else
            {
                this.EditType = ListEditType.ViewOnly;
                this.CanCreateNewRecord = false;
                this.CanDeleteRecord = false;
                this.CanEditRecord = false;
            }

            if (!this.mifList.IsGoodData && mifData.DistributeToGoods == false)
                this.IsEditMode = false;

            this.CanCloneRecord = false;

            this.GroupTextAlignment = ContentAlignment.TopLeft;

            this.MustSelectNewRecordRow = false;

            this.GridContents.SelectedRowChanged += this.OnSelectedRowChanged;

            if (this.mifList.IsIMDAS())
                this.Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "IMDASCode", QueryFieldType.String, 45));
            else
                this.Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "MifCode", QueryFieldType.String, 82));

            this.Columns.Add(new UiListColumn("", "Name", QueryFieldType.String, 200) {  IsFullWidthColumn =true, WordWrap = true } );

            this.Columns.Add(new UiListColumn(Lang.GetString("TotalInCurrency"), "TotalInCurrency", QueryFieldType.Money, 70));
            this.Columns.Add(new UiListColumn(Lang.GetString("CurrencyCode"), "CurrencyCodeReference", QueryFieldType.String, 40));
            this.Columns.Add(new UiListColumn(Lang.GetString("Kursas"), "CurrencyRateDecimal", QueryFieldType.Decimal, 70));
            this.Columns.Add(new UiListColumn(Lang.GetString("Suma"), "Total", QueryFieldType.Money, 70));
        }

        private void OnSelectedRowChanged(object sender, EventArgs e)
        {
            MIFRow item = null;
            if (this.GridContents.SelectedRow != null)
                item = this.GridContents.SelectedRow.Data as MIFRow;
        }

        /// <summary>
        /// ValidateDelete throws to block the delete. The error box is posted to the UI context, so
        /// it shows after the current call unwinds, and the rethrow keeps the failure visible to
        /// the caller.
        /// </summary>
        protected override void PerformDeleteData(OrmEntityRowCore item)
        {
            try
            {
                item.ValidateDelete();
                base.PerformDeleteData(item);
            }
            catch (Exception e)
            {
                Fendezo.Klevas.Core.Application.UiSystem.Context.Post(state => UiExceptionBox.Show(e), null);
                throw;
            }
        }

        public event Action ListEditEnd;

        /// <summary>
        /// ListEditEnd is raised only after the base edit-end handling completes.
        /// </summary>
        protected override void OnEditEnd()
        {
            base.OnEditEnd();

            this.ListEditEnd?.Invoke();
        }

        protected override void SortList()
        {

        }

        /// <summary>
        /// This is null if TemporaryList is not a MIFRowsList.
        /// </summary>
        private MIFRowsList mifList => this.TemporaryList as MIFRowsList;

        public IUiGridHeaderControl Header { get; private set; }

        /// <summary>
        /// There is no header for "EK" or for a good distributed to goods. Otherwise the base
        /// header is built and stored in Header, which the MIF layouts null-check and show or hide.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return (this.mifList.Bd.Header.D001.Value == "EK" || (this.mifList.IsGoodData && this.mifData.DistributeToGoods))
                     ? (IUiGridHeaderControl)null
                     : this.Header = base.GetGridHeaderControl();
        }

        /// <summary>
        /// A new row is tied to the good when the list has one, otherwise to the document.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            if (this.mifList.Good != null)
                return new MIFRow(this.mifList.Good);
            else
                return new MIFRow(this.mifList.Bd);
        }


        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            MIFRow row = base.GetOrmEntityRow(uiGridEditOperationType, data, setAdditionalValuesFunction) as MIFRow;

            // Add operations set new-row mode, and every other operation clears it, so a reused
            // row does not keep the flag.
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
                row.IsNewRowMode = true;
            else
                row.IsNewRowMode = false;

            return row;
        }

        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            base.SetNewRowValues(newRecord);

            MIFRow row = newRecord as MIFRow;
            // New rows always run validation.
            row.AlwaysPerformValidation = true;
            row.IsNewRowMode = true;
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // Every row controller is created in edit mode.
            var row = new MifRowUiModelController(this.Factory, dataRow as BDTemporaryListItem);
            row.IsEditMode = true;
            return row;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
    }
}
