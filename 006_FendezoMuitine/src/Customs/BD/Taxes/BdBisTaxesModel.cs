/*
 * Edits one tax row of a goods item and summarises a goods item's tax rows in a read-only grid.
 * The form builds its controller in edit mode and wraps it in the descriptor. The descriptor reads
 * the controller's control properties, which creates each lazily built control and places it at a
 * fixed rectangle. The controller raises TaxTypeChangedEvent when the tax code changes, and the
 * form answers by enabling or disabling Calculate. It raises KillEditingAndDontSave after a manual
 * excise dialog, and the form closes without the accept prompt through skipChangesOnce.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// Holds the row as dataSource and casts it to BDGoodListItem for the tax fields. That cast
    /// holds because the form passes the row in as BDGoodListItem.
    /// </summary>
    public class BdBisTaxesUiModelController : Core.Document.MuitineDocumentUiModelController<TaxesItem>
    {
        /// <summary>
        /// Each control is created on first read of its property, in most cases while the
        /// descriptor adds it. The MSuma control is the exception: InitializeControls may force it
        /// early.
        /// </summary>
        Lazy<IUiControl> mTipas;
        Lazy<IUiControl> mPagr;
        Lazy<IUiControl> mNorma;
        Lazy<IUiControl> mSuma;
        Lazy<IUiControl> mBudas;
        Lazy<IUiControl> mokesex;
        Lazy<IUiControl> mPgrNo;
        Lazy<IUiControl> totalText;

        public BdBisTaxesUiModelController() { }

        public BdBisTaxesUiModelController(Factory factory, BDGoodListItem dataSource): base(factory, dataSource) { }
         
        public IUiControl MTipas { get => mTipas.Value; }
        public IUiControl MPagr { get => mPagr.Value; }
        public IUiControl MNorma { get => mNorma.Value; }
        public IUiControl MSuma { get => mSuma.Value; }
        public IUiControl MBudas { get => mBudas.Value; }
        public IUiControl Mokesex { get => mokesex.Value; }
        public IUiControl MPgrNo { get => mPgrNo.Value; }
        public IUiControl TotalText { get => totalText.Value; }

        /// <summary>
        /// A zero in either dimension of the requested size falls back to the control's own size.
        /// For example, Size(0, 21) keeps the control's width and sets its height to 21.
        /// </summary>
        public override IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
        {
            var ctrl = controlGetter();
            if (size.Height == 0) size.Height = ctrl.Height;
            if (size.Width == 0) size.Width = ctrl.Width;
            ctrl.Size = size;
            return ctrl;
        }

        /// <summary>
        /// Every bindable control is made with attachEnterEvents forced to false, and the caller's
        /// sourceGetter is not forwarded.
        /// </summary>
        public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
        {
            return base.GetBindableControl(dataSource, fieldName, controlGetter, size, false);
        }

        protected override void InitializeControls()
        {
            DefaultBackColor = Color.White;
            base.InitializeControls();
            // The lambdas below read dataSource only when a control is first requested, so they
            // see the row as it is at that moment.
            mTipas = new Lazy<IUiControl>(() => GetDocumentPicker(((BDGoodListItem)dataSource).MTipas));

            mPagr = new Lazy<IUiControl>(() =>
            {
                ((BDGoodListItem)dataSource).MPagr.DecimalLength = 5;
                var pagrCtrl = GetDocumentNumberTextBox(((BDGoodListItem)dataSource).MPagr);
                // Both the quantity and the rate box feed pagrOrNormaChangeEvent, so a change in
                // either recalculates the amount.
                pagrCtrl.ValueChangedEvent += pagrOrNormaChangeEvent;
                return pagrCtrl;
            });
            mNorma = new Lazy<IUiControl>(() =>
            {
                var normaCtrl = GetDocumentNumberTextBox(((BDGoodListItem)dataSource).MNorma);
                normaCtrl.ValueChangedEvent += pagrOrNormaChangeEvent;
                return normaCtrl;
            });
            mSuma = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(((BDGoodListItem)dataSource).MSuma));
            // Reading mSuma.Value here creates the amount control at once. When MPagrNo is off,
            // the amount is computed and the box is read-only.
            if (!((BDGoodListItem)dataSource).MPagrNo) mSuma.Value.IsEditMode = false;
            mBudas = new Lazy<IUiControl>(() => GetDocumentPicker(((BDGoodListItem)dataSource).MBudas));
            mokesex = new Lazy<IUiControl>(() =>
            {
                var c = GetDocumentPicker(dataSource.TaxCode);
                // When the picked code matches a mokpav record, its mokpavsen is copied into
                // Mokest; when nothing matches, Mokest keeps its old value.
                c.ValueChangedEvent += (sender) =>
                {
                    MokesciuPavadinimai.mokpav mokpavRec = dataSource.TaxCode.GetRecordByKey(dataSource.TaxCode) as MokesciuPavadinimai.mokpav;
                    if (mokpavRec != null)
                        ((BDGoodListItem)dataSource).Mokest.Value = mokpavRec.mokpavsen;
                };
                return c;
            });
            // The handler is attached to the field itself rather than inside the lazy picker, so
            // tax-type changes are reported even before the picker is built.
            dataSource.TaxCode.IsValidationMode = true;
            dataSource.TaxCode.ValueChangedBeforeValidation += (sender, e) =>
            {
                PerformTaxTypeChangedEvent();
            };
            mPgrNo = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentCheckBox(((BDGoodListItem)dataSource).MPagrNo);
                control.ValueChangedEvent += (sender) =>
                {
                    // A checked MPagrNo lets the user type the amount; unchecking it makes the box
                    // read-only and recomputes the amount at once.
                    mSuma.Value.IsEditMode = ((BDGoodListItem)dataSource).MPagrNo;
                    pagrOrNormaChangeEvent(sender);
                };
                return control;
            });
            // The label text is computed once here; UpdateScreenElements rewrites it later.
            totalText = new Lazy<IUiControl>(() => GetLabelControl(totalTextText()));
        }

        /// <summary>
        /// The total label shows D47S from the row's goods item, or 0 when the row has none.
        /// </summary>
        private string totalTextText()
        {
            // With no goods item linked, the label shows 0 through the same format string.
            var resultText = Lang.GetString("TotalAndNumber", 0);
            if (dataSource.Good != null)
                resultText = Lang.GetString("TotalAndNumber", dataSource.Good.D47.D47S.Value);
            return resultText;
        }

        void pagrOrNormaChangeEvent(object sender)
        {
            // When MPagrNo is off, MSuma becomes MPagr times MNorma. In every case MSuma is then
            // rounded to whole units, with halves rounded away from zero. For example, 12.5 × 0.3
            // = 3.75 gives 4, and 2.5 gives 3.
            if (!((BDGoodListItem)dataSource).MPagrNo)
            {
                ((BDGoodListItem)dataSource).MSuma.Value = ((BDGoodListItem)dataSource).MPagr.Value * ((BDGoodListItem)dataSource).MNorma.Value;
                ((IBindable)MSuma as IUiBindableControl).UpdateBinding();
            }
            ((BDGoodListItem)dataSource).MSuma.Value = Math.Round(((BDGoodListItem)dataSource).MSuma.Value, 0, MidpointRounding.AwayFromZero);
        }

        public override async System.Threading.Tasks.Task Save()
        {
            ((BDGoodListItem)OriginalDataSource).MPagrNo.Value = ((BDGoodListItem)dataSource).MPagrNo.Value;
            // The MPagrNo value from the edited row is written onto OriginalDataSource before the
            // base save runs.
            await base.Save();
        }

        /// <summary>
        /// Excise and VAT rows go through a manual dialog, unless the tax name is AKC_PTO or
        /// PVM_PTO, in which case nothing is calculated. Duty rows are computed by the row itself.
        /// Any other type only refreshes the bindings below.
        /// </summary>
        public void CalculateTaxes()
        {
            if (dataSource.ManualTax == ManualTaxType.Excise || dataSource.ManualTax == ManualTaxType.Pvm)
            {
                if (!Klevas.Core.Utilities.Utilities.InList(dataSource.MokestName, new string[] { "AKC_PTO", "PVM_PTO" }))
                {
                    // The dialog works on a ManualTaxItem built from the row, with an initial size
                    // of 500 by 500.
                    var model = new ManualTaxUiModelForm(dataSource.ManualTax);

                    var dialogResult = UiSystem.ShowDialog(() =>
                    {
                        var item = ManualTaxItem.FromTaxItem(DataSource);
                        model.Initialize(UiSystem.Instance.Factory, item);
                        model.InitialSize = new Size(500, 500);
                        return model.GetControl() as IUiForm;
                    });
                    // When the dialog returns double-excise rows, each one is saved. Then every
                    // excise row of the goods item is replaced by these rows, and the form is told
                    // to close without saving the edited row.
                    if (model.DoubleExciseRows != null && model.DoubleExciseRows.Count > 0)
                    {
                        model.DoubleExciseRows.ForEach(it => it.Save());
                        ((BDGoodListItem)dataSource).Good.Taxes.RemoveAll(it => it.ManualTax == ManualTaxType.Excise);
                        ((BDGoodListItem)dataSource).Good.Taxes.AddRange(model.DoubleExciseRows);
                        KillEditing();
                    }
                }
            }
            else if(dataSource.ManualTax == ManualTaxType.Duty)
                dataSource.CalculateDutyTax();

            ((IBindable)MPagr as IUiBindableControl).UpdateBinding();
            ((IBindable)MNorma as IUiBindableControl).UpdateBinding();
            ((IBindable)MSuma as IUiBindableControl).UpdateBinding();
            ((IBindable)MPgrNo as IUiBindableControl).UpdateBinding();
        }

        /// <summary>
        /// The row is flagged as deleted and changed but not new, and is left in its list.
        /// </summary>
        public void DeleteRecord()
        {
            DataSource.IsNew = false;
            DataSource.IsChanged = true;
            DataSource.IsDeleted = true;
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // The total label is refreshed after the base update, so it follows changes to the
            // goods item's D47S.
            TotalText.Text = totalTextText();
            TotalText.UpdateControl();
        }

        public event EventHandler TaxTypeChangedEvent;
        /// <summary>
        /// Raised whenever the tax code changes, before that change is validated.
        /// </summary>
        void PerformTaxTypeChangedEvent()
        {
            if (TaxTypeChangedEvent != null)
                TaxTypeChangedEvent(this, new EventArgs());
        }

        public event EventHandler KillEditingAndDontSave;
        /// <summary>
        /// Lets the hosting form close without the accept step after the controller has replaced
        /// rows itself.
        /// </summary>
        private void KillEditing()
        {
            if (KillEditingAndDontSave != null)
                KillEditingAndDontSave(this, new EventArgs());
        }
    }

    public class BdBisTaxesUiModelDescriptor : Core.Document.MuitineDocumentUiModelDescriptor<BdBisTaxesUiModelController>
    {
        public BdBisTaxesUiModelDescriptor(BdBisTaxesUiModelController controller) : base(controller) { }
        public BdBisTaxesUiModelDescriptor() { }
        /// <summary>
        /// Fixed pixel rectangles in a 400 by 130 client area. The first row holds type, quantity,
        /// rate, amount and method. The MPagrNo check box sits under its short label, and the
        /// tax-code picker and total label are on the lower line.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.MTipas, new Rectangle(2, 3, 46, 21));
            Add(controller.MPagr, new Rectangle(49, 3, 93, 21));
            Add(controller.MNorma, new Rectangle(143, 3, 98, 21));
            Add(controller.MSuma, new Rectangle(243, 3, 101, 21));
            Add(controller.MBudas, new Rectangle(346, 3, 30, 21));
            Add(controller.Mokesex, new Rectangle(6, 36, 100, 24));
            Add(controller.MPgrNo, new Rectangle(264, 26, 17, 17));
            // The label text is shown exactly as written, without a Lang lookup.
            Add(controller.GetLabelControl("S#P*N"), new Rectangle(267, 16, 38, 17));
            Add(controller.TotalText, new Rectangle(225, 36, 135, 13));
        }
    }

    public class BdBisTaxesUiModelForm : UiModelSimpleEditForm
    {
        public BdBisTaxesUiModelForm() 
        {
            UiFormStyle = UiFormStyle.HeaderOnly;
        }

        IUiBindableControl calculateButton;
        IUiBindableControl deleteButton;

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The row is cast to BDGoodListItem. A TaxesItem of another type throws here, while a
            // non-TaxesItem becomes null.
            var resultController = new BdBisTaxesUiModelController(factory, (BDGoodListItem)(dataSource as TaxesItem));
            resultController.IsEditMode = true;
            return resultController;
        }
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var result = new BdBisTaxesUiModelDescriptor(Controller as BdBisTaxesUiModelController);
            result.Initialize(Factory);

            return result;
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl();
            result.ClientSize = new Size(400, 130);
            result.BackColor = Color.WhiteSmoke;
            return result;
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var bottomContainer = (IUiInputContainer)base.GetCommandsContainer();
            // The command container is laid out as one row of four cells, and the calculate button
            // fills the first cell.
            bottomContainer.Initialize(1, 4);
            calculateButton = Factory.UserInterface.Buttons.Button;
            deleteButton = Factory.UserInterface.Buttons.Button;

            calculateButton.Caption = Lang.GetString("Calculate");
            deleteButton.Caption = Lang.GetString("PasalintiButton");

            bottomContainer.Set(calculateButton, 0, 0);

            calculateButton.Click += calculateButton_Click;
            deleteButton.Click += DeleteButton_Click;

            calculateButton.Visible = true;

            (Controller as BdBisTaxesUiModelController).TaxTypeChangedEvent += Controller_TaxTypeChangedEvent;
            (Controller as BdBisTaxesUiModelController).KillEditingAndDontSave += (sender, e) =>
            {
                skipChangesOnce = true;
                Close();
            };

            // Runs the tax-type check once with no sender, so Calculate starts enabled or disabled
            // to suit the current row.
            Controller_TaxTypeChangedEvent(null, null);

            return bottomContainer;
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            (Controller as BdBisTaxesUiModelController).DeleteRecord();
            DataSource.IsNew = false;
            DataSource.IsChanged = true;
            DataSource.IsDeleted = true;
            (Controller as BdBisTaxesUiModelController).DataSource.IsNew = false;
            (Controller as BdBisTaxesUiModelController).DataSource.IsChanged = true;
            (Controller as BdBisTaxesUiModelController).DataSource.IsDeleted = true;
            skipChangesOnce = true;
            Close();
        }

        bool skipChangesOnce = false;
        /// <summary>
        /// When skipChangesOnce is set, this returns 2 instead of asking, and it clears the flag,
        /// so only the next close is affected.
        /// </summary>
        protected override int AcceptChangesWarnBox()
        {
            if (skipChangesOnce)
            {
                skipChangesOnce = false;
                return 2;
            }
            else return base.AcceptChangesWarnBox();
        }

        private void calculateButton_Click(object sender, EventArgs e)
        {
            (Controller as BdBisTaxesUiModelController).CalculateTaxes();
        }

        /// <summary>
        /// Two checks run: the row must have a tax type (MTipas), and its tax code must resolve to
        /// a record with a non-empty mokpavsen. A failed check sets IsAcceptActionSuccess to false
        /// and shows an error, but base.AcceptAction is still awaited either way.
        /// </summary>
        protected async override System.Threading.Tasks.Task AcceptAction()
        {
            var src = DataSource as TaxesItem;
            MokesciuPavadinimai.mokpav mokpavRec = src.TaxCode.GetRecordByKey(src.TaxCode) as MokesciuPavadinimai.mokpav;
            if (string.IsNullOrEmpty(((BDGoodListItem)src).MTipas))
            {
                IsAcceptActionSuccess = false;
                src.Bd.ShowWarning(Lang.GetString("TaxNameNotFound"), false, null, UiMessageBoxIcon.Error);
            }
            else if (mokpavRec == null || string.IsNullOrEmpty(mokpavRec.mokpavsen))
            {
                IsAcceptActionSuccess = false;
                src.Bd.ShowWarning(Lang.GetString("TaxTypeNotFound"), false, null, UiMessageBoxIcon.Error);
            }

            await base.AcceptAction();
        }

        /// <summary>
        /// Each of Duty, Excise and VAT uses its own list of tax names for which Calculate is
        /// disabled. Any other type disables the button outright. The screen refresh then updates
        /// the total label.
        /// </summary>
        private void Controller_TaxTypeChangedEvent(object sender, EventArgs e)
        {
            TaxesItem dSource = DataSource as TaxesItem;
            if (dSource.ManualTax == ManualTaxType.Duty)
                EnableOrDisableCalculateButton(TaxesItem.DutyWithoutCalculation);
            else if (dSource.ManualTax == ManualTaxType.Excise)
                EnableOrDisableCalculateButton(TaxesItem.ExciseWithoutCalculation);
            else if (dSource.ManualTax == ManualTaxType.Pvm)
                EnableOrDisableCalculateButton(TaxesItem.PvmWithoutCalculation);
            else
                calculateButton.Enabled = false;
            Controller.UpdateScreenElements();
        }

        /// <summary>
        /// Calculate is disabled only when the row's tax name appears in the given list.
        /// </summary>
        private void EnableOrDisableCalculateButton(string[] stringsToDisableWith)
        {
            TaxesItem dSource = (DataSource as TaxesItem);
            if (Klevas.Core.Utilities.Utilities.InList(dSource.MokestName, stringsToDisableWith))
                calculateButton.Enabled = false;
            else
                calculateButton.Enabled = true;
        }
    }

    /// <summary>
    /// Shows a goods item's tax rows as a compact, read-only grid with three headerless columns:
    /// type, amount and method. The flags below turn off adding, cloning, editing and deleting.
    /// </summary>
    public class SummaryUiModelListDescriptor : BdBisListForm.BdBisListUiModelDescriptor<BDGoodListItem>
    {
        public SummaryUiModelListDescriptor(Core.Document.DocumentGroup document, IOrmActionCollection list) : base(document, list, null) { }
        protected override void InitializeComponent()
        {
            HasTemporaryItem = false;
            MustSelectNewRecordRow = false;
            IsCellSelectionMode = true;
            CanCloneRecord = false;
            CanDeleteRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
            GroupTextAlignment = ContentAlignment.TopLeft;
            GridContents.HideHeaderRow = true;
            GridContents.HasGridLines = false;
            GridContents.HideRowHeader = true;
            HasGridLines = true;
            GridContents.SelectedBackColor = Color.FromArgb(0, UiSystem.Instance.Factory.UserInterface.HighlightColor);
            GridContents.SelectedBorderWidth = 0;
            GridContents.IsFocusedOnLeave = false;
            Columns.Add(new UiListColumn("", "MTipas", QueryFieldType.Text, 40));
            Columns.Add(new UiListColumn("", "MSuma", QueryFieldType.Text, 102));
            Columns.Add(new UiListColumn("", "MBudas", QueryFieldType.Code, 17));
        }
        /// <summary>
        /// Columns cannot be resized and rows cannot be reordered, and the list is left out of the
        /// tab order so it takes no keyboard focus.
        /// </summary>
        protected override IUiList GetListControl()
        {
            var resultList = Factory.UserInterface.Lists.EditableList;
            resultList.CanResizeColumns = false;
            resultList.CanReorderRows = false;
            resultList.BackColor = Color.Transparent;
            resultList.TabStop = false;
            return resultList;
        }
        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            var gridFilterControl = base.GetGridFilterControl();
            if (gridFilterControl != null)
                gridFilterControl.TabStop = false;
            return gridFilterControl;
        }
        /// <summary>
        /// The grid has neither a footer nor a header control.
        /// </summary>
        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }
        /// <summary>
        /// No form and no controller are supplied, so a row cannot be opened for editing from this
        /// grid.
        /// </summary>
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            return null;
        }
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            return null;
        }
    }
}
