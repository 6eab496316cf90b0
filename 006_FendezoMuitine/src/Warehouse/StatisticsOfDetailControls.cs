/*
 * Builds the bindable input controls for one statistics-of-detail record on demand and keeps
 * dependent fields refreshed. Each control is wrapped in a Lazy whose factory asks the controller
 * for a text box, picker or view box bound to one field of the data source, so a control exists
 * only once its property is first read. Change events then link the fields. Amount and statistical
 * value edits refresh the value-in-currency box, and value edits do so too under a module setting.
 * Validated changes to duty, VAT or excise refresh the taxes total box.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// T only selects the controller type; no member here uses T directly.
    /// </summary>
    public class StatisticsOfDetailControls<T> : IStatisticsOfDetailControls where T : IOrmDataRow, new()
    {
        private readonly MuitineUiModelController<T> controller;
        private readonly StatisticsOfDetail dataSource;

        /// <summary>
        /// Each property reads its Lazy's Value. The first read anywhere creates and binds the
        /// control, and later reads return that same instance.
        /// </summary>
        public IUiBindableControl UnitTextBox => unitTextBox.Value;
        public IUiBindableControl AdditionalUnitTextBox => additionalUnitTextBox.Value;
        public IUiBindableControl AmountTextBox => amountTextBox.Value;
        public IUiBindableControl NumberOfPlacesTextBox => numberOfPlacesTextBox.Value;
        public IUiBindableControl BrutoTextBox => brutoTextBox.Value;
        public IUiBindableControl NetoTextBox => netoTextBox.Value;
        public IUiBindableControl StorageAreaTextBox => storageAreaTextBox.Value;
        public IUiBindableControl DutyTextBox => dutyTextBox.Value;
        public IUiBindableControl VatTextBox => vatTextBox.Value;
        public IUiBindableControl ExciseTextBox => exciseTextBox.Value;
        public IUiBindableControl AdditionalAmountTextBox => additionalAmountTextBox.Value;
        public IUiBindableControl ValueTextBox => valueTextBox.Value;
        public IUiBindableControl ValueCurrencyTextBox => valueCurrencyTextBox.Value;
        public IUiBindableControl StatisticalValueTextBox => statisticalValueTextBox.Value;
        public IUiBindableControl CurrencyPicker => currencyPicker.Value;
        public IUiBindableControl AreaTextBox => areaTextBox.Value;
        public IUiBindableControl TaxesCalculateBox => taxesCalculateBox.Value;

        /// <summary>
        /// True only when both warehouse module settings equal 1. It is evaluated on every value
        /// change, so a settings change applies at the next edit without rebuilding the controls.
        /// </summary>
        private bool IsValueSetInEuros => MuitineApplication.Environment.WarehouseModule._MSval_iv.Value == 1 &&
                                          MuitineApplication.Environment.WarehouseModule._MSval_viv.Value == 1;

        private Lazy<IUiBindableControl> unitTextBox;
        private Lazy<IUiBindableControl> additionalUnitTextBox;
        private Lazy<IUiBindableControl> amountTextBox;
        private Lazy<IUiBindableControl> numberOfPlacesTextBox;
        private Lazy<IUiBindableControl> brutoTextBox;
        private Lazy<IUiBindableControl> netoTextBox;
        private Lazy<IUiBindableControl> storageAreaTextBox;
        private Lazy<IUiBindableControl> dutyTextBox;
        private Lazy<IUiBindableControl> vatTextBox;
        private Lazy<IUiBindableControl> exciseTextBox;
        private Lazy<IUiBindableControl> additionalAmountTextBox;
        private Lazy<IUiBindableControl> valueTextBox;
        private Lazy<IUiBindableControl> valueCurrencyTextBox;
        private Lazy<IUiBindableControl> statisticalValueTextBox;
        private Lazy<IUiBindableControl> currencyPicker;
        private Lazy<IUiBindableControl> areaTextBox;
        private Lazy<IUiBindableControl> taxesCalculateBox;

        public StatisticsOfDetailControls(StatisticsOfDetail dataSource, MuitineUiModelController<T> controller)
        {
            this.controller = controller;
            this.dataSource = dataSource;

            // Every amount edit re-reads the value-in-currency binding. Calling UpdateBinding
            // through ValueCurrencyTextBox creates that control first if it was not yet built.
            amountTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var textBox = controller.GetDocumentNumberTextBox(dataSource.Amount, 0, 90);
                textBox.ValueChangedEvent += obj => ValueCurrencyTextBox.UpdateBinding();
                return textBox;
            });

            unitTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentPicker(dataSource.Unit, 0, 50, null));

            additionalUnitTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentTextBox(dataSource.AdditionalUnit, 0, 40, null));

            valueTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Value, 0, 80, null));

            // Reading ValueTextBox here forces the value control to be built during construction,
            // so valueTextBox must be assigned above this line or the read would throw a
            // NullReferenceException. The handler reaches ValueCurrencyTextBox only when it fires,
            // by which time valueCurrencyTextBox below has been assigned.
            ValueTextBox.ValueChangedEvent += sender =>
            {
                // Unlike amount and statistical value edits, a value edit refreshes the currency
                // box only when IsValueSetInEuros holds. If either setting is not 1, the box keeps
                // its current binding.
                if (IsValueSetInEuros)
                    ValueCurrencyTextBox.UpdateBinding();
            };

            valueCurrencyTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.ValueInCurrency, 0, 0));

            statisticalValueTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var textBox = controller.GetDocumentNumberTextBox(dataSource.StatisticalValue, 0, 0);
                textBox.ValueChangedEvent += obj => ValueCurrencyTextBox.UpdateBinding();
                return textBox;
            });

            additionalAmountTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.AdditionalAmount, 0, 100));

            currencyPicker = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentViewTextBox(dataSource.Currency, 0, 50));

            numberOfPlacesTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentIntegerTextBox(dataSource.NumberOfPlaces, 0, 50));

            brutoTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Brutto, 0, 75));

            netoTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Netto, 0, 75));

            storageAreaTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.StorageArea, 0, 90));

            dutyTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Duty, 0, 75));

            vatTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Vat, 0, 75));

            exciseTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.Excise, 0, 75));

            // Binds the same StorageArea field with the same arguments as storageAreaTextBox, but
            // as its own control instance, so the two properties return different objects.
            areaTextBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.StorageArea, 0, 90));

            taxesCalculateBox = new Lazy<IUiBindableControl>(() =>
                controller.GetDocumentNumberTextBox(dataSource.TotalOfTaxes, 0, 80));

            // These handlers subscribe to the data source fields rather than the controls, so the
            // total box refreshes after validated changes even if the duty, VAT or excise text
            // boxes were never created. The first such change also creates TaxesCalculateBox
            // through its Lazy.
            dataSource.Duty.ValueChangedAfterValidation += (sender, e) => TaxesCalculateBox.UpdateBinding();
            dataSource.Vat.ValueChangedAfterValidation += (sender, e) => TaxesCalculateBox.UpdateBinding();
            dataSource.Excise.ValueChangedAfterValidation += (sender, e) => TaxesCalculateBox.UpdateBinding();
        }

    }
}
