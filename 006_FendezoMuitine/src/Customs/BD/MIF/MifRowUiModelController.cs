/*
 * Builds and hands out the input controls for one MIF row in a temporary list. InitializeControls
 * binds each control lazily to a field of the row. GetControlByDataSource then picks a control by
 * field name, case-insensitively, and returns null for any field it does not handle.
 * InitializeControls must run before either the properties or GetControlByDataSource are used.
 */
using System;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Core.Document;
using System.ComponentModel.DataAnnotations;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    public class MifRowUiModelController : BdTemporaryListUiModelController
    {
        public MifRowUiModelController() : base() { }
        public MifRowUiModelController(Klevas.Core.Controls.Factory factory, BDTemporaryListItem dataSource) : base(factory, dataSource)
        {
        }


        /// <summary>
        /// Each control is wrapped in Lazy, so a control is only created by the factory the first
        /// time its property is read.
        /// </summary>
        private Lazy<IUiBindableControl> mifCodePicker;
        public IUiBindableControl MifCodePicker => mifCodePicker.Value;

        private Lazy<IUiBindableControl> imdasCodePicker;
        public IUiBindableControl IMDASCodePicker => imdasCodePicker.Value;

        private Lazy<IUiBindableControl> mifNameViewBox;
        public IUiBindableControl MifNameViewBox => mifNameViewBox.Value;

        private Lazy<IUiBindableControl> currencyTotalTextBox;
        public IUiBindableControl CurrencyTotalTextBox => currencyTotalTextBox.Value;

        private Lazy<IUiBindableControl> currencyPicker;
        public IUiBindableControl CurrencyPicker => currencyPicker.Value;

        private Lazy<IUiBindableControl> totalTextBox;
        public IUiBindableControl TotalTextBox => totalTextBox.Value;

        private Lazy<IUiBindableControl> rateTextBox;
        public IUiBindableControl RateTextBox => rateTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The lambdas below capture this row, so the controller expects its data source to be
            // a MIFRow.
            var row = dataSource as MIFRow;

            mifCodePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(row.MifCode));
            imdasCodePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(row.IMDASCode));
            // When the code changes, the name box is re-bound so it shows the matching name.
            // Reading MifNameViewBox here creates it on the first change if nothing has created it
            // yet.
            row.MifCode.ValueChanged += (sedner, e) => MifNameViewBox.UpdateBinding();
            mifNameViewBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(row.MifName));
            currencyTotalTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(row.TotalInCurrency));
            currencyPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(row.CurrencyCodeReference));
            totalTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(row.TotalInCurrency));
            rateTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(row.CurrencyRate));
        }

        /// <summary>
        /// Currency total and currency code are matched for any document kind. MIF code and IMDAS
        /// code are matched only when the document kind is MIF.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string fieldName)
        {
            var row = DataSource as MIFRow;
            if (fieldName.Equals(nameof(row.TotalInCurrency), StringComparison.OrdinalIgnoreCase))
                return GetControl(nameof(row.TotalInCurrency), "", CurrencyTotalTextBox, CurrencyTotalTextBox);
            else if (fieldName.Equals(nameof(row.CurrencyCodeReference), StringComparison.OrdinalIgnoreCase))
                return GetControl(nameof(row.CurrencyCodeReference), "", CurrencyPicker, CurrencyPicker);
            // For example, "mifcode" on a MIF document returns the MIF code picker. On any other
            // kind it falls through to the Name check.
            if (row.Bd.BdKind == Customs.Messages.CustomsDocumentKind.MIF)
            {
                if (fieldName.Equals(nameof(row.MifCode), StringComparison.OrdinalIgnoreCase))
                    return GetControl(nameof(row.MifCode), "", MifCodePicker, MifCodePicker);
                else if (row.IsNewRowMode && fieldName.Equals(nameof(row.IMDASCode), StringComparison.OrdinalIgnoreCase))
                    return GetControl(nameof(row.IMDASCode), "", IMDASCodePicker, IMDASCodePicker);
            }
            // The row's Name field is shown through the MIF name box, and only in new-row mode.
            if (row.IsNewRowMode && fieldName.Equals(nameof(row.Name), StringComparison.OrdinalIgnoreCase))
                return GetControl(nameof(row.Name), "", MifNameViewBox, MifNameViewBox);
            return null;

        }
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // The name box is display-only and follows MifCode through the ValueChanged handler,
            // so it is disabled after the base class has updated the screen.
            MifNameViewBox.Enabled = false;
        }
    }
}
