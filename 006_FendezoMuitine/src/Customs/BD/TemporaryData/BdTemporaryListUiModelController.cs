/*
 * Binds the temporary list item's name, quantity and unit code to three lazily built controls and
 * lets the base controller find them by data source name. Names are matched case-insensitively,
 * and two of them differ from the bound fields: Amount resolves to the Quantity text box and Units
 * to the UnitCode picker.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class BdTemporaryListUiModelController : MuitineUiModelController<BDTemporaryListItem>
    {
        /// <summary>
        /// These fields are null until InitializeControls runs. Each property builds its control on
        /// first read and reuses it afterwards.
        /// </summary>
        private Lazy<IUiBindableControl> prPav1TextBox,
                                         quantityTextBox,
                                         unitsPicker;

        public BdTemporaryListUiModelController()
        {
        }

        public BdTemporaryListUiModelController(Factory factory, BDTemporaryListItem dataSource) : base(factory, dataSource)
        {
        }

        public IUiBindableControl PrPav1TextBox => prPav1TextBox.Value;
        public IUiBindableControl QuantityTextBox => quantityTextBox.Value;
        public IUiBindableControl UnitsPicker => unitsPicker.Value;

        internal string GetFormCaption() =>
            "";

        protected override void InitializeControls ()
        {
            base.InitializeControls();
            prPav1TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.PrPav1));
            quantityTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.Quantity));
            unitsPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.UnitCode));
        }

        /// <summary>
        /// For example, "amount" matches Amount and returns the quantity text box. Any name without
        /// a branch, such as "Quantity" itself, returns null. A null name throws, because Equals is
        /// called on it.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource (string dataSource)
        {
            if (dataSource.Equals (nameof (BDTemporaryListItem.Amount), StringComparison.OrdinalIgnoreCase))
                return GetControl ("Quantity", "", QuantityTextBox, QuantityTextBox);
            else if (dataSource.Equals (nameof (BDTemporaryListItem.Units),
                     StringComparison.OrdinalIgnoreCase))
                return GetControl ("Units", "", UnitsPicker, UnitsPicker);
            else if (dataSource.Equals (nameof (BDTemporaryListItem.PrPav1),
                     StringComparison.OrdinalIgnoreCase))
                return GetControl ("PrPav1", "", PrPav1TextBox, PrPav1TextBox);
            else
                return null;
        }
    }
}
