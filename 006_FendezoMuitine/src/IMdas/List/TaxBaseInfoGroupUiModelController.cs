/*
 * The editor for one tax base row: a picker for the measurement unit and a number box for the
 * quantity, both built lazily in InitializeControls. GetControlByDataSource maps the list
 * descriptor's column names to these controls. GetListDescriptor supplies a
 * DutyUiModelListDescriptor for the list.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class TaxBaseInfoGroupUiModelController : HxDocumentListItemUiModelController<TaxBaseInfoGroup>
    {
        /// <summary>
        /// Null until InitializeControls runs, so the public properties throw if read before then.
        /// </summary>
        private Lazy<IUiBindableControl> measurementUnitAndQualifier;
        private Lazy<IUiBindableControl> quantityTextBox;

        public TaxBaseInfoGroupUiModelController()
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, TaxBaseInfoGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, HxDocumentListItemList<TaxBaseInfoGroup> list, string caption = null) : base(factory, list, caption)
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    
        public IUiBindableControl MeasurementUnitAndQualifier => measurementUnitAndQualifier.Value;

        public IUiBindableControl QuantityTextBox => quantityTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            measurementUnitAndQualifier = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.measurementUnitAndQualifier));
            // Quantity gets a number box, matching the decimal quantity item, while the unit gets
            // a picker.
            quantityTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.quantity));
        }

        /// <summary>
        /// The row form's boxes for the list's columns (DutyUiModelListDescriptor).
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Column names match the item names, ignoring case. For example, "Quantity" gives the
            // quantity box, and any other unknown name gives null.
            if (dataSource.Equals("measurementUnitAndQualifier", StringComparison.OrdinalIgnoreCase)) return GetControl("MeasurementUnitAndQualifier", "", MeasurementUnitAndQualifier, MeasurementUnitAndQualifier);
            else if (dataSource.Equals("quantity", StringComparison.OrdinalIgnoreCase)) return GetControl("QuantityTextBox", "", QuantityTextBox, QuantityTextBox);
            else return null;
        }

        protected override IUiModelListDescriptor GetListDescriptor(DocumentGroup document)
        {
            // The list is described by DutyUiModelListDescriptor, which is given the document and
            // List.
            return new DutyUiModelListDescriptor(document, List);
        }
    }
}
