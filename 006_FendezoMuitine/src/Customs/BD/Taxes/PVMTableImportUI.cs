/*
 * Builds a manual tax dialog and a tax-table list editor for a goods declaration.
 * ManualTaxUiModelForm opens an edit session on a ManualTaxItem, creates a
 * ManualTaxUiModelController and has ManualTaxUiModelDescriptor lay out that controller's
 * controls. The form then closes when the controller raises its tax-calculated event. For an
 * excise item whose tariff type is "and", the form builds one or two TaxesItem rows, exposed
 * through DoubleExciseRows, instead of committing the edit; otherwise it commits.
 * TemporaryItemsTaxesUiModelListDescriptor sets up the list columns and uses its taxType string to
 * choose the new-row type and the edit form and controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;


using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd.Taxes {
    /// <summary>
    /// Lays out the controller's controls in rows: a header, the sum button and info box, the
    /// original basis, rate and sum, an optional second original row, a separator, the tax type
    /// picker, and the basis, rate and sum with the calculate button.
    /// </summary>
    public class ManualTaxUiModelDescriptor : global::Fendezo.Klevas.Core.Controls.UiModelDescriptor<ManualTaxUiModelController>
    {
        public ManualTaxUiModelDescriptor(ManualTaxUiModelController controller)
            : base(controller)
        {
        }

        public ManualTaxUiModelDescriptor()
            : base()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The header defaults to a fixed PVM label; for excise it becomes the MTipas value
            // followed by the localized "Excise" text.
            string mTipasLabel = "B00     PVM";
            if (this.controller.DataSource.ManualTax == ManualTaxType.Akcizas)
                mTipasLabel = controller.DataSource.MTipas.Value.ToString() + "     " + Lang.GetString("Excise");

            Add(new UiModelGroupSeparator(mTipasLabel), false);

            Add(this.controller.SumButton, false)
                .Add(this.controller.InfoTextBox, false)
                .Add(new UiModelNextLine(), false)
                .Add(new UiModelGroupSimple(), false);

            Add("                         ", 1, false).Add(this.controller.GetLabelControl(Lang.GetString("Pagrindas"), 0, null, false), false).Add(this.controller.OrigBasisNumberBox, false);
            Add(this.controller.GetLabelControl(Lang.GetString("Norma"), 0, null, false), 1, false).Add(this.controller.OrigRateNumberBox, false);
            Add(this.controller.GetLabelControl(Lang.GetString("Suma"), 0, null, false), 1, false).Add(this.controller.OrigSumNumberBox, false);

            Add(this.controller.SelectedButton, false)
                .Add(new UiModelNextLine(), false);

            // The second original row appears only for excise with tariff type "and", compared
            // after ToLower. This is the same condition under which the form's event handler
            // builds two excise rows.
            if (this.controller.DataSource.ManualTax == ManualTaxType.Akcizas && this.controller.DataSource.Akcizas != null && 
                this.controller.DataSource.Akcizas.tartyp.ToLower().Equals("and")) {
                    
                    Add("                         ", 1, false).Add(this.controller.GetLabelControl(Lang.GetString("Pagrindas"), 0, null, false), false).Add(this.controller.Orig2BasisNumberBox, false);
                    Add(this.controller.GetLabelControl(Lang.GetString("Norma"), 0, null, false), 1, false).Add(this.controller.Orig2RateNumberBox, false);
                    Add(this.controller.GetLabelControl(Lang.GetString("Suma"), 0, null, false), 1, false).Add(this.controller.Orig2SumNumberBox, false);
            }


            Add(new UiModelGroupSeparator(), false);

            Add(this.controller.GetLabelControl("47. T", 0, null, false), 1, false).Add(this.controller.TaxTypePicker, false);

            Add(this.controller.GetLabelControl(Lang.GetString("Pagrindas"), 0, null, false), false).Add(this.controller.BasisNumberBox, false);
            Add(this.controller.GetLabelControl(Lang.GetString("Norma"), 0, null, false), 1, false).Add(this.controller.RateNumberBox, false);
            Add(this.controller.GetLabelControl(Lang.GetString("Suma"), 0, null, false), 1, false).Add(this.controller.SumNumberBox, false).Add(this.controller.CalculatedButton, false);
        }
    }

    public class ManualTaxUiModelForm : global::Fendezo.Klevas.Core.Controls.UiModelForm
    {
        /// <summary>
        /// Stays null unless the calculated event ran the "and" excise branch; callers read it
        /// through DoubleExciseRows once the dialog has closed.
        /// </summary>
        private List<TaxesItem> doubleExciseRows;
        private ManualTaxItem dataSource;
        public List<TaxesItem> DoubleExciseRows { get { return doubleExciseRows; } }
        /// <summary>
        /// Set by the calculated event so that a later Cancel does not roll back the edit.
        /// </summary>
        private bool taxCalculated = false;

        /// <summary>
        /// The title depends on the tax type; any type other than PVM or excise gets an empty
        /// title.
        /// </summary>
        public ManualTaxUiModelForm(ManualTaxType taxType)
            : base()
        {
            this.UiFormStyle = UiFormStyle.DialogForm;
            if (taxType == ManualTaxType.PVM)
                this.Text = Lang.GetString("PVMsumosApskaiciavimas");
            else if (taxType == ManualTaxType.Akcizas)
                this.Text = Lang.GetString("ExciseTaxCalculation");
            else
                this.Text = "";
        }

        /// <summary>
        /// The source is stored and put into edit mode before base.Initialize. GetControl later
        /// builds the controller from this dataSource, so Initialize has to come first.
        /// </summary>
        public void Initialize(Factory factory, ManualTaxItem src)
        {
            this.dataSource = src;
            this.dataSource.BeginEdit();
            base.Initialize(factory);
        }

        public override IUiControl GetControl()
        {
            IUiForm uiForm = base.GetControl() as IUiForm;
            uiForm.IsSaveLocationMode = false;
            uiForm.AutoAdjustDimensions = false;

            // Setting the minimum and maximum to the same 625x210 size, with resizing and maximize
            // off, locks the dialog at that size.
            uiForm.Size = new System.Drawing.Size(625, 210);
            uiForm.MaximumSize = new System.Drawing.Size(625, 210);
            uiForm.MinimumSize = new System.Drawing.Size(625, 210);
            uiForm.MaximizeBox = false;
            uiForm.Resizable = false;
            base.CloseOnEscape = true;

            ManualTaxUiModelController detailsController = new ManualTaxUiModelController(this.Factory, this.dataSource);
            // The handler is attached before the descriptor is built, so a calculation triggered
            // from any of its controls closes this form.
            detailsController.TaxCalculatedEvent += Controller_TaxCalculatedEvent;
            ManualTaxUiModelDescriptor descriptor = new ManualTaxUiModelDescriptor(detailsController);
            descriptor.Initialize(base.Factory);

            IUiControl scrollablePanel = descriptor.GetControl();
            scrollablePanel.UiPadding = new UiPadding(11);

            scrollablePanel.UiDockStyle = UiDockStyle.FillAndExpand;
            scrollablePanel.UiPadding = new UiPadding(11);
            uiForm.AddControl(scrollablePanel);
            
            return uiForm;
        }

        /// <summary>
        /// Runs when the controller reports a calculation. It either prepares split excise rows or
        /// commits the edit, then closes the dialog in both cases.
        /// </summary>
        private void Controller_TaxCalculatedEvent(object sender, EventArgs e)
        {
            taxCalculated = true;
            
            if (this.dataSource.ManualTax == ManualTaxType.Akcizas && this.dataSource.Akcizas != null &&
            this.dataSource.Akcizas.tartyp.ToLower().Equals("and"))
            {
                // The bindable component carries the original figures that were shown in the upper
                // rows of the dialog.
                ManualTaxItem sender1 = this.dataSource.BindableComponent as ManualTaxItem;
                TaxesItem dataSoure1 = dataSource.CloneAsTaxesItem();

                // Each split row is a clone with type "100" and the first or second original rate,
                // basis and sum copied into it.
                dataSoure1.MTipas.Value = "100";
                dataSoure1.MNorma.Value = sender1.OriginalTaxNorma.Value;
                dataSoure1.MPagr.Value = sender1.OriginalTaxPagrindas.Value;
                dataSoure1.MSuma.Value = sender1.OriginalTaxSum.Value;
                doubleExciseRows = new List<TaxesItem> { dataSoure1 };

                // The second row is added only when the second original sum is positive. For
                // example, with a second sum of 0 the list holds a single row.
                if (sender1.OriginalTaxSum2.Value > 0)
                {
                    TaxesItem dataSoure2 = dataSource.CloneAsTaxesItem();

                    dataSoure2.MTipas.Value = "100";
                    dataSoure2.MNorma.Value = sender1.OriginalTaxNorma2.Value;
                    dataSoure2.MPagr.Value = sender1.OriginalTaxPagrindas2.Value;
                    dataSoure2.MSuma.Value = sender1.OriginalTaxSum2.Value;
                    doubleExciseRows.Add(dataSoure2);
                }
            }
            else
            {
                // Only this branch commits. In the split branch the edit stays open and the result
                // is carried by DoubleExciseRows instead.
                doubleExciseRows = null;
                dataSource.CommitEdit();
            }
            this.Close();
        }

        /// <summary>
        /// After the base refresh, this walks every nested control and asks each model descriptor's
        /// controller to update its screen elements.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            List<IUiControl> listIUi = ((IUiContainer)this.UiForm).GetIUiControls(true);
            foreach (IUiControl iUiCtrl in listIUi.Where(item => item.Model != null && item.Model is IUiModelDescriptor))
            {
                IUiModelDescriptor descr = iUiCtrl.Model as IUiModelDescriptor;
                if (descr != null && descr.Controller != null)
                    descr.Controller.UpdateScreenElements();
            }
        }
        public override void OnCancelClick(object sender, EventArgs e)
        {
            // Rolls back only if no calculation happened. Once calculated, the commit or the split
            // rows are kept even when the dialog is cancelled.
            if (!taxCalculated) {
                this.dataSource.CancelEdit();
            }
            base.OnCancelClick(sender, e);
        }
    }

    /// <summary>
    /// Lists temporary goods items for one tax box, identified by taxType, and opens each row in a
    /// form for editing.
    /// </summary>
    public class TemporaryItemsTaxesUiModelListDescriptor : Fendezo.Muitine.Customs.BD.TemporaryData.BdTemporaryListUiModelDescriptor<Fendezo.Muitine.Customs.BD.TemporaryData.BDTemporaryListItem>
    {
        /// <summary>
        /// Copied into LangelId on new rows and passed to each row's edit form and controller.
        /// </summary>
        private string taxType = "";

        

        public TemporaryItemsTaxesUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, string taxType)
            : base(document, list, null)
        {
            this.taxType = taxType;
        }

        /// <summary>
        /// Marks the list as holding a temporary item and selects new rows as they are added. Rows
        /// are edited in a form, and the columns are bound by field name.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.HasTemporaryItem = true;
            this.MustSelectNewRecordRow = true;
            base.GroupTextAlignment = System.Drawing.ContentAlignment.TopLeft;

            this.EditType = Fendezo.Klevas.Core.Controls.ListEditType.EditForm;
            this.Columns.Add(new UiListColumn(Lang.GetString("ColumnSeries"), "EilNr", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Number, 30));
            this.Columns.Add(new UiListColumn(Lang.GetString("PrekesAprasymas"), "Title", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Char, 87));
            this.Columns.Add(new UiListColumn(Lang.GetString("PkKodas"), "PKodasKPN", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Char, 195));
            this.Columns.Add(new UiListColumn(Lang.GetString("kiekis"), "Kiekis", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Decimal, 95));
            this.Columns.Add(new UiListColumn(Lang.GetString("mat_vnt_"), "Units", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Char, 42));
            this.Columns.Add(new UiListColumn(Lang.GetString("Worth"), "Verte", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Decimal, 95));
            this.Columns.Add(new UiListColumn(Lang.GetString("Preferencija"), "Prefer", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Char, 30));
            this.Columns.Add(new UiListColumn(Lang.GetString("Salis"), "CountryCode", global::Fendezo.Klevas.Core.Controls.QueryFieldType.Decimal, 30));
            this.Columns.Add(new UiListColumn(Lang.GetString("taxessum"), "TaxesSum", Fendezo.Klevas.Core.Controls.QueryFieldType.Char, 95));
            this.Columns.Add(new UiListColumn(Lang.GetString("EarlierBD"), "MZymos", Fendezo.Klevas.Core.Controls.QueryFieldType.Decimal, 140));
        }

        protected override UiModelForm GetUiModelForm(Fendezo.Klevas.Core.Controls.IUiModelController controller, System.Drawing.Rectangle rectangle, System.Collections.Generic.IList<global::Fendezo.Klevas.Core.Controls.IUiListColumn> columns)
        {
            // Each row's form gets the document cast to BDGood and the same taxType as this list.
            TemporaryItemTaxesUiModelForm uiModelForm = new TemporaryItemTaxesUiModelForm(Document as BDGood, taxType);
            uiModelForm.Initialize(controller, false);
            return uiModelForm;
        }

        protected override Fendezo.Klevas.Core.Controls.IUiModelController GetController(IOrmDataRow dataRow)
        {
            TemporaryItemTaxesUiModelController controller = new TemporaryItemTaxesUiModelController(this.Factory, dataRow as BDTemporaryListItem, Document as BDGood, taxType);
            // Controllers created here start in edit mode.
            controller.IsEditMode = true;
            return controller;
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // The exact, case-sensitive string "KP7" creates an imported product and "KP8" creates
            // a compensation product. Any other value, including the empty default, creates a
            // TaxesTableItem. All three get taxType as their LangelId.
            if(taxType == "KP7")
            {
                Fendezo.Muitine.Customs.BD.Goods.CompensationProducts.TemporaryImportedProduct importedProduct = new Fendezo.Muitine.Customs.BD.Goods.CompensationProducts.TemporaryImportedProduct(this.Document as BDGood);
                importedProduct.LangelId = taxType;
                return importedProduct;
            } 
            else if(taxType == "KP8") 
            {
                Fendezo.Muitine.Customs.BD.Goods.CompensationProducts.CompensationProduct compensatorySale = new Fendezo.Muitine.Customs.BD.Goods.CompensationProducts.CompensationProduct(this.Document as BDGood);
                compensatorySale.LangelId = taxType;
                return compensatorySale;
            }
            else
            { 
                TaxesTableItem taxes = new TaxesTableItem(this.Document as BDGood);
                taxes.LangelId = taxType;   
                return taxes;
            }
        }

        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            // On update, the edited row's Document is set to the BDGood's Bd and the same object
            // is returned. Every other operation is handled by the base class.
            if (uiGridEditOperationType == UiGridEditOperationType.Update)
            {
                (data as BDTemporaryListItem).Document = (this.Document as BDGood).Bd;
                return data as OrmEntityRowCore;
            }

            return base.GetOrmEntityRow(uiGridEditOperationType, data, setAdditionalValuesFunction);
        }
    }
}
