/*
 * Exposes one transit goods item's fields as lazily created bindable controls for a taxes list
 * row, plus a button for editing the good's additional units. InitializeControls must run before
 * any control property is read, because each property dereferences a Lazy field that is assigned
 * only there. Each control is built on first access from the matching dataSource field. The units
 * button finds the good in its declaration by D321 and copies every additional unit except the
 * D313 and D41 ones into a separate list. It shows that list in a dialog, then writes the edited
 * copy back and saves it.
 */
using System;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class TransitTaxesListUiModelController : MuitineUiModelController<TransitGoodItem>
    {
        /// <summary>
        /// These stay null until InitializeControls assigns them. Each Lazy defers building its
        /// control until the property is first read, and later reads return that same instance.
        /// </summary>
        Lazy<IUiBindableControl> eilNrTextBox, codeTextBox, taricTextBox, nationalCodeTextBox, countryPicker,
            measurementUnitsPicker, measurementUnitsListLink, quantityTextBox, itemValueTextBox,
            currencyPicker, statisticalValueTextBox;

        public TransitTaxesListUiModelController() {}
        
        public TransitTaxesListUiModelController(Factory factory, TransitGoodItem dataSource) : base(factory, dataSource) {}

        public IUiBindableControl EilNrTextBox => eilNrTextBox.Value;
        public IUiBindableControl CodeTextBox => codeTextBox.Value;
        public IUiBindableControl TaricTextBox => taricTextBox.Value;
        public IUiBindableControl NationalCodeTextBox => nationalCodeTextBox.Value;
        public IUiBindableControl CountryPicker => countryPicker.Value;
        public IUiBindableControl MeasurementUnitsPicker => measurementUnitsPicker.Value;
        public IUiBindableControl MasurementUnitsListLink => measurementUnitsListLink.Value;
        public IUiBindableControl QuantityTextBox => quantityTextBox.Value;
        public IUiBindableControl ItemValueTextBox => itemValueTextBox.Value;
        public IUiBindableControl CurrencyPicker => currencyPicker.Value;
        public IUiBindableControl StatisticalValueTextBox => statisticalValueTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            
            eilNrTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.EilNr));
            codeTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Code));
            taricTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Taric));
            nationalCodeTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.NationalCode));
            // Country, MeasurementUnits and Currency are cast to IDocumentWithReference inside the
            // factory lambda, so a failing cast surfaces as InvalidCastException on the first
            // property read, not during initialization.
            countryPicker =
                new Lazy<IUiBindableControl>(() => GetDocumentPicker((IDocumentWithReference) dataSource.Country));
            measurementUnitsPicker =
                new Lazy<IUiBindableControl>(() => GetDocumentPicker((IDocumentWithReference) dataSource.MeasurementUnits));
            // This control is built from the item's Good rather than from a single field, so
            // reading MasurementUnitsListLink produces a button, not an input.
            measurementUnitsListLink = new Lazy<IUiBindableControl>(() => GetMeasurementUnitsListLinkControl(dataSource.Good));
            quantityTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.QuantityDecimal));
            itemValueTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.ItemValueDecimal));
            currencyPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker((IDocumentWithReference) dataSource.Currency));
            statisticalValueTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.StatisticalValueDecimal));
        }
        
        /// <summary>
        /// The button captures bindableGood, and the lookup, dialog and write-back all run on each
        /// click rather than when the button is created.
        /// </summary>
        public IUiBindableControl GetMeasurementUnitsListLinkControl(BDGood bindableGood)
        {
            var button = Factory.UserInterface.Buttons.Button;
            button.Text = Lang.GetString("MeasUnitList");
            button.ToolTipText = Lang.GetString("MeasUnitList");
            button.Click += (sender, e) =>
            {
                // The good is matched by its D321 value against the declaration's goods list; if
                // several goods share that value, the first one is used.
                var good = bindableGood.Bd.Goods.FirstOrDefault(it => it.D321.Value == bindableGood.D321.Value);
                var addUnitsOrg = good.D41.AdditionalUnits;
                // The working copy holds only the extra units, so the dialog never shows or edits
                // the two main units selected by D313 and D41.
                var withoutMainUnits = new AdditionalUnitsList(good, false);
                withoutMainUnits.AddRange(addUnitsOrg.Where(it => it != addUnitsOrg.D313AdditionalUnit &&
                                                                  it != addUnitsOrg.D41AdditionalUnit));
		
                // The write-back below runs only after ShowDialog returns, and the dialog edits
                // withoutMainUnits through the descriptor.
                UiSystem.ShowDialog(() =>
                {
                    var form = new BdTemporaryListUiModelForm<BDTemporaryListItem>(good, 
                        Lang.GetString("ItemNoAdditionalUnitsList", good.D321.Value),
                        document => new AdditionalUnitsUiModelListDescriptor(
                            document, withoutMainUnits, true), this);
                    form.Initialize(UiSystem.Instance.Factory);
                    return form.GetControl() as IUiForm;
                });
                			    
                // Removing everything except the two main units and then appending the edited copy
                // leaves the main units ahead of the extras. For example, [D313 unit, D41 unit, A,
                // B] with B deleted and C added in the dialog becomes [D313 unit, D41 unit, A, C].
                addUnitsOrg.RemoveAll(it => 
                    it != addUnitsOrg.D313AdditionalUnit && it != addUnitsOrg.D41AdditionalUnit);
                addUnitsOrg.AddRange(withoutMainUnits);
                good.D41.AdditionalUnits.Save();
            };
            return button;
        }
    }
}
