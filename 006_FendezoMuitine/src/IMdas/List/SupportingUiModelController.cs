/*
 * Edit controller for one supporting-document row, adding a validity date box and a line item
 * number box to the reference and type controls from the base class. InitializeControls must run
 * before either new property is read, since the Lazy fields stay null until it assigns them.
 * GetControlByDataSource maps grid column data-source names to these controls.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.IMdas.List
{
    public class SupportingUiModelController : DocumentInfoGroupUiModelController<DocumentInfoGroup>
    {

        private Lazy<IUiBindableControl> dateOfValidityTextBox;
        private Lazy<IUiBindableControl> documentLineItemNumberTextBox;

        public SupportingUiModelController() : base() { }
        public SupportingUiModelController(Fendezo.Klevas.Core.Controls.Factory factory, DocumentInfoGroup dataSource) : base(factory, dataSource) { }

        public IUiBindableControl DateOfValidityTextBox { get => dateOfValidityTextBox.Value; }
        public IUiBindableControl DocumentLineItemNumberTextBox { get => documentLineItemNumberTextBox.Value; }


        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The lambdas read the dataSource fields when a property is first read, not here, and
            // each box is built once.
            dateOfValidityTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(dataSource.dateOfValidity));
            documentLineItemNumberTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(dataSource.documentLineItemNumber));
        }


        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {

            // Here dataSource is the string parameter, which hides the field; names match
            // case-insensitively, so "typetext" also hits, unknown names return null and a null
            // name throws.
            if (dataSource.Equals("ReferencePlain", StringComparison.OrdinalIgnoreCase)) return GetControl("ReferencePlain", "", ReferenceNumberTextBox, ReferenceNumberTextBox);
            else if (dataSource.Equals("TypeText", StringComparison.OrdinalIgnoreCase)) return GetControl("TypePicker", "", TypesPicker, TypesPicker);
            else if (dataSource.Equals("dateOfValidity", StringComparison.OrdinalIgnoreCase)) return GetControl("DateOfValidityTextBox", "", DateOfValidityTextBox, DateOfValidityTextBox);
            else if (dataSource.Equals("documentLineItemNumber", StringComparison.OrdinalIgnoreCase)) return GetControl("DocumentLineItemNumberTextBox", "", DocumentLineItemNumberTextBox, DocumentLineItemNumberTextBox);
            else return null;
        }

    }
}
