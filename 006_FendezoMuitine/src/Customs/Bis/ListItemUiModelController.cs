/*
 * Supplies list editing for DocumentM rows. The descriptor defines two editable columns, Code and
 * Value, and builds a BZUPListItemUiModelController for each row. That controller maps the two
 * column names to editor controls. Code is edited through a document picker built lazily from the
 * row's CodeReference, and Value through the base's PrPap_N03 control. New rows start as empty
 * DocumentM entities.
 */
using System;
using System.Data;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Customs.Bis
{
    public class BZUPListItemUiModelController : BdBisListUiModelController<DocumentM>
    {
        public BZUPListItemUiModelController() { }
        public BZUPListItemUiModelController(Factory factory, DocumentM dataSource) : base(factory, dataSource) { }
        public BZUPListItemUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }

        /// <summary>
        /// Stays null until InitializeControls runs, so reading MokesexBZUPicker before then
        /// throws. After that, the picker is built once, on its first read.
        /// </summary>
        private Lazy<IUiBindableControl> mokesexBZUPicker;
        public IUiBindableControl MokesexBZUPicker => mokesexBZUPicker.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            mokesexBZUPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.CodeReference));
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Controls the base already maps take precedence. Only names the base leaves unmapped
            // reach the Code and Value cases, which match ignoring case; any other name yields
            // null.
            var result = base.GetControlByDataSource(dataSource);
            if (result != null)
                return result;
            if (dataSource.Equals("Code", StringComparison.OrdinalIgnoreCase))
                return GetControl(nameof(DocumentM.Code), controlValueEditor: MokesexBZUPicker, controlToDisplay: MokesexBZUPicker);
            if (dataSource.Equals("Value", StringComparison.OrdinalIgnoreCase))
                return GetControl(nameof(DocumentM.Value), controlValueEditor: PrPap_N03, controlToDisplay: PrPap_N03);
            return null;
        }
    }

    public class AdditionalCodesForReturnPaymentsUiModelListDescriptor : BdBisListUiModelDescriptor<DocumentM>
    {
        public AdditionalCodesForReturnPaymentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list) { }

        protected override void InitializeComponent()
        {
            this.EditType = ListEditType.Edit;
            this.Columns.Add(new UiListColumn(Lang.GetString("Pavad"), "Code", QueryFieldType.AutoComplete, 100));
            this.Columns.Add(new UiListColumn(Lang.GetString("kiekis"), "Value", QueryFieldType.Decimal, 120));
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // Every row controller starts in edit mode, matching the list's Edit edit type.
            var controller = new BZUPListItemUiModelController(base.Factory, dataRow as DocumentM);
            controller.IsEditMode = true;
            return controller;
        }
        protected override OrmEntityRowCore GetNewOrmEntityRow() => new DocumentM();
    }
}
