/*
 * Builds the editing screen for MIFData: mass, actual-value and transaction-value inputs, currency
 * controls, bold read-only summary totals, sum buttons and an expenses list, and saves the edited
 * data. Most controls are Lazy factories assigned in InitializeControls and created on first
 * property read, except those touched by AddSummaryUpdateEvents, which are created at once. Edits
 * to the actual-value inputs flow through UpdateSummaryFieldsAndBindings into UpdateSummaryFields,
 * which may regenerate expense rows, re-totals them and rebinds the summary inputs. Save commits
 * the edit, runs an MIFCalculator in AfterSave mode through a data task form, and reports failures
 * through IsSaveActionSuccess and exception boxes. ActualSumsUiModelDescriptor arranges the
 * actual-sum controls into one layout row.
 */
using System;
using System.Drawing;

using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;

using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Bd.MIF {
    public partial class MIFUiModelController : MuitineUiModelController<MIFData> {
        /// <summary>
        /// Each Lazy field stays null until InitializeControls assigns its factory, so reading a
        /// property before that throws NullReferenceException; after it, the first read builds the
        /// control and later reads return the same instance.
        /// </summary>
        private Lazy<UiModelControl> distributeToGoodsCheckBox;
        private Lazy<UiModelControl> onlyContractGoodsCheckBox;
        private Lazy<UiModelControl> actualBruttoNumberBox;
        private Lazy<UiModelControl> actualNettoNumberBox;
        private Lazy<UiModelControl> actualValueNumberBox;
        private Lazy<IUiBindableControl> actualValueCurrencyTextBox;
        private Lazy<IUiBindableControl> mainCurrencyValueNumberBox;
        private Lazy<IUiControl> mainCurrencyTextBox;
        private Lazy<IUiBindableControl> actualValueCurrencyPicker;
        private Lazy<UiModelControl> transactionBruttoNumberBox;
        private Lazy<UiModelControl> transactionNettoNumberBox;
        private Lazy<UiModelControl> transactionValueNumberBox;
        private Lazy<IUiBindableControl> transactionValueCurrencyPicker;
        private Lazy<IUiControl> massCountButton;
        private Lazy<IUiControl> actualSumCountButton;
        private Lazy<IUiControl> transactionMassCountButton;
        private Lazy<IUiControl> transactionSumCountButton;
        private Lazy<IUiControl> expensesListContainer;
        private Lazy<IUiControl> helpButton;
        /// <summary>
        /// Not lazy: this is assigned only inside the expensesListContainer factory, so it stays
        /// null until ExpensesListContainer is first read, which is why every use checks for null.
        /// </summary>
        private MIFUiModelListDescriptor mifListDescriptor;
        private Lazy<UiModelControl> statisticalWorthInput;
        private Lazy<UiModelControl> cifWorthInput;
        private Lazy<UiModelControl> expensesSumInput;
        private Lazy<UiModelControl> vatSumInput;

        public MIFUiModelController() {
        }

        public MIFUiModelController(Factory factory, MIFData dataSource) : base(factory, dataSource) {
        }

        public IUiBindableControl ActualValueCurrencyTextBox {
            get {
                return actualValueCurrencyTextBox.Value;
            }
        }

        public UiModelControl ActualValueNumberBox {
            get {
                return actualValueNumberBox.Value;
            }
        }

        public IUiBindableControl MainCurrencyValueNumberBox => mainCurrencyValueNumberBox.Value;
        public IUiControl MainCurrencyTextBox => mainCurrencyTextBox.Value;
        public UiModelControl TransactionBruttoNumberBox => transactionBruttoNumberBox.Value;
        public UiModelControl TransactionNettoNumberBox => transactionNettoNumberBox.Value;

        public UiModelControl TransactionValueNumberBox {
            get {
                return transactionValueNumberBox.Value;
            }
        }

        public IUiBindableControl TransactionValueCurrencyPicker {
            get {
                return transactionValueCurrencyPicker.Value;
            }
        }

        public IUiBindableControl ActualValueCurrencyPicker {
            get {
                return actualValueCurrencyPicker.Value;
            }
        }

        public IUiControl TransactionMassCountButton {
            get {
                return transactionMassCountButton.Value;
            }
        }

        public IUiControl TransactionSumCountButton {
            get {
                return transactionSumCountButton.Value;
            }
        }

        /// <summary>
        /// Returns the field directly and does not build the expenses list, so this is null if
        /// ExpensesListContainer has not been read yet.
        /// </summary>
        public MIFUiModelListDescriptor MifListDescriptor {
            get {
                return mifListDescriptor;
            }
        }

        public UiModelControl VatSumInput {
            get {
                return vatSumInput.Value;
            }
        }

        public UiModelControl DistributeToGoodsCheckBox {
            get {
                return distributeToGoodsCheckBox.Value;
            }
        }

        public UiModelControl OnlyContractGoodsCheckBox {
            get {
                return onlyContractGoodsCheckBox.Value;
            }
        }

        public UiModelControl ActualBruttoNumberBox => actualBruttoNumberBox.Value;
        public UiModelControl ActualNettoNumberBox => actualNettoNumberBox.Value;

        public IUiControl MassCountButton {
            get {
                return massCountButton.Value;
            }
        }

        public IUiControl ActualSumCountButton {
            get {
                return actualSumCountButton.Value;
            }
        }

        public IUiControl ExpensesListContainer {
            get {
                return expensesListContainer.Value;
            }
        }

        public IUiControl HelpButton {
            get {
                return helpButton.Value;
            }
        }

        public UiModelControl StatisticalWorthInput {
            get {
                return statisticalWorthInput.Value;
            }
        }

        public UiModelControl CifWorthInput {
            get {
                return cifWorthInput.Value;
            }
        }

        public UiModelControl ExpensesSumInput {
            get {
                return expensesSumInput.Value;
            }
        }

        /// <summary>
        /// The base initialization runs first, then each factory is assigned; only
        /// AddSummaryUpdateEvents at the end builds controls eagerly.
        /// </summary>
        protected override void InitializeControls() {
            base.InitializeControls();

            distributeToGoodsCheckBox = new Lazy<UiModelControl>(() => {
                var modelControl = GetControl("distributeToGoodsCheckBox", Lang.GetString("DivideToItems"), Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.ViewCheckBox);
                modelControl.Control.Caption = Lang.GetString("DivideToItems");
                modelControl.SetBinding(dataSource, "DistributeToGoods");
                modelControl.HasCaption = true;
                // Toggling distribution changes which rows the expenses list should show, so the
                // screen is updated and the list reloads if it has already been built.
                modelControl.ValueChanged += (sender) => {
                    UpdateScreenElements();
                    if (mifListDescriptor != null)
                        mifListDescriptor.PerformRefreshData();
                };
                return modelControl;
            });

            onlyContractGoodsCheckBox = new Lazy<UiModelControl>(() => {
                var modelControl = GetControl("onlyContractGoodsCheckBox", Lang.GetString("OnlyContractMethodGoods"), Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.ViewCheckBox);
                modelControl.Control.Caption = Lang.GetString("OnlyContractMethodGoods");
                modelControl.SetBinding(dataSource, "ContractGoods");
                modelControl.HasCaption = true;
                modelControl.ValueChanged += (sender) => {
                    UpdateScreenElements();
                };
                // Checked once, when the control is built: if IsForTransactionValueMethodGoods
                // equals EMethod.ForOnlyContract the checkbox is read-only, and a later change to
                // that value does not re-enable it.
                if (dataSource.IsForTransactionValueMethodGoods == (int) EMethod.ForOnlyContract) modelControl.IsEditMode = false;
                return modelControl;
            });

            // The transaction mass boxes further down reuse the same caption keys, so actual and
            // transaction rows differ only by their bound document item.
            actualBruttoNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("TotalMassBrutto", () => GetDocumentNumberTextBox(
                    dataSource.BruttoMass, digits: 0, maxLength: 100));
            });

            actualNettoNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("TotalMassNetto", () => GetDocumentNumberTextBox(
                    dataSource.NetMass, digits: 0, maxLength: 100));
            });

            actualValueNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("FV_", () => GetDocumentNumberTextBox(
                    dataSource.ActualValueSum, digits: 0, maxLength: 90));
            });

            // The actual-value currency has two controls bound to the same reference, a view text
            // box and a picker; ActualSumsUiModelDescriptor places only one of them, depending on
            // IsGoodData.
            actualValueCurrencyTextBox = new Lazy<IUiBindableControl>(() => {
                return GetDocumentViewTextBox(dataSource.ActualValueCurrencyReference, digits: 0, maxLength: 45);
            });

            actualValueCurrencyPicker = new Lazy<IUiBindableControl>(() => {
                var ctr = GetDocumentPicker(dataSource.ActualValueCurrencyReference, maxLength: 45);
                return ctr;
            });

            mainCurrencyValueNumberBox = new Lazy<IUiBindableControl>(() => {
                return GetDocumentViewTextBox(dataSource.ActualMainValueSum, digits: 0, maxLength: 80);
            });

            // The fixed "EUR" caption matches the currency that UpdateSummaryFieldsAndBindings
            // compares against when deciding whether to show this caption and the main-currency
            // value.
            mainCurrencyTextBox = new Lazy<IUiControl>(() => {
                return GetDocumentCaption("EUR", 11, 20);
            });

            transactionBruttoNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("TotalMassBrutto", () => GetDocumentNumberTextBox(
                    dataSource.TransactionBruttoMass, digits: 0, maxLength: 100));
            });

            transactionNettoNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("TotalMassNetto", () => GetDocumentNumberTextBox(
                    dataSource.TransactionNetMass, digits: 0, maxLength: 100));
            });

            transactionValueNumberBox = new Lazy<UiModelControl>(() => {
                return GetModelControlEx("FV_", () => GetDocumentNumberTextBox(
                    dataSource.TransactionValueSum, digits: 0, maxLength: 100));
            });

            transactionValueCurrencyPicker = new Lazy<IUiBindableControl>(() => {
                return GetDocumentPicker(dataSource.TransactionValueCurrencyReference, maxLength: 50);
            });

            // These four totals are read-only and are refreshed only through UpdateBinding calls
            // in UpdateSummaryFields.
            statisticalWorthInput = new Lazy<UiModelControl>(() => {
                return GetSummaryModelControl("SV_", dataSource.StatisticalValueSum);
            });
            cifWorthInput = new Lazy<UiModelControl>(() => {
                return GetSummaryModelControl("CIFWorth", dataSource.CifSum);
            });
            expensesSumInput = new Lazy<UiModelControl>(() => {
                return GetSummaryModelControl("IS_", dataSource.ExpensesSum);
            });
            vatSumInput = new Lazy<UiModelControl>(() => {
                return GetSummaryModelControl("PM_", dataSource.VatSum);
            });

            // Each sum button runs one calculation handler; the handlers rebind only the boxes
            // they recalculate.
            massCountButton = new Lazy<IUiControl>(() => {
                return GetSumButton(CalculateMass);
            });

            actualSumCountButton = new Lazy<IUiControl>(() => {
                return GetSumButton(CalculateActualSum);
            });

            transactionMassCountButton = new Lazy<IUiControl>(() => {
                return GetSumButton(CalculateTransactionMass);
            });

            transactionSumCountButton = new Lazy<IUiControl>(() => {
                return GetSumButton(CalculateTransactionSum);
            });

            helpButton = new Lazy<IUiControl>(() => {
                var control = Factory.UserInterface.Buttons.PictureButton;
                control.Image = BitmapResources.help;
                control.Click += ShowHelp;
                return control;
            });

            // The local dataSource shadows the field, hence base.dataSource and this.dataSource
            // below: the list binds to the good when one is present and otherwise to the BD group.
            expensesListContainer = new Lazy<IUiControl>(() => {
                DocumentGroup dataSource = base.dataSource.BD;
                if (base.dataSource.Good != null)
                    dataSource = base.dataSource.Good;
                mifListDescriptor = new MIFUiModelListDescriptor(dataSource, this.dataSource);
                mifListDescriptor.Initialize(Factory);
                // Finishing a list edit re-totals the summaries through UpdateSummaryFields,
                // without the currency rebinding done by UpdateSummaryFieldsAndBindings.
                mifListDescriptor.ListEditEnd += () => UpdateSummaryFields();
                var container = (IUiContainer) mifListDescriptor.GetControl();
                container.MinimumSize = new Size(700, 350);
                return container;
            });

            // Must stay after all factory assignments, because subscribing reads properties and so
            // runs those factories; moved earlier, it would read null Lazy fields.
            AddSummaryUpdateEvents();
        }


        /// <summary>
        /// Subscribing builds ActualBruttoNumberBox, ActualValueNumberBox and
        /// ActualValueCurrencyPicker immediately. A currency change is handled both through the
        /// picker's event and through the data item's ValueChangedAfterValidation, so either path
        /// triggers the update.
        /// </summary>
        private void AddSummaryUpdateEvents() {
            ActualBruttoNumberBox.ValueChanged += (sender) => UpdateSummaryFieldsAndBindings();
            ActualValueNumberBox.ValueChanged += (sender) => UpdateSummaryFieldsAndBindings();
            ActualValueCurrencyPicker.ValueChangedEvent += (sender) => UpdateSummaryFieldsAndBindings();
            dataSource.ActualValueCurrencyReference.ValueChangedAfterValidation += (object sender, EventArgs e) => UpdateSummaryFieldsAndBindings();
        }

        /// <summary>
        /// Re-totals first, then refreshes the picker and the converted main-currency value. The
        /// main-currency pair is shown for any currency other than "EUR": "USD" shows it, "EUR"
        /// hides it, and a null currency also compares unequal and shows it.
        /// </summary>
        private void UpdateSummaryFieldsAndBindings() {
            UpdateSummaryFields();
            ActualValueCurrencyPicker.UpdateBinding();
            MainCurrencyValueNumberBox.UpdateBinding();
            if ((string) dataSource.ActualValueCurrency != "EUR") {
                MainCurrencyValueNumberBox.Visible = true;
                MainCurrencyTextBox.Visible = true;
            }
            else {
                MainCurrencyValueNumberBox.Visible = false;
                MainCurrencyTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Bolds both caption and input by building new Font objects from their current fonts, and
        /// makes the control read-only because its value is derived.
        /// </summary>
        private UiModelControl GetSummaryModelControl(string name, IDocument documentItem) {
            var modelControl = GetModelControlEx(name, () => GetDocumentNumberTextBox(documentItem));
            modelControl.CaptionControl.Font = new Font(modelControl.CaptionControl.Font, FontStyle.Bold);
            modelControl.Control.Font = new Font(modelControl.Control.Font, FontStyle.Bold);
            modelControl.IsEditMode = false;
            return modelControl;
        }

        /// <summary>
        /// Setting minimum, maximum and size to the same 24 by 24 pins the button size; white
        /// pixels of the sum icon become transparent, and TabStop false keeps the button out of
        /// keyboard tab order.
        /// </summary>
        private IUiControl GetSumButton(EventHandler action) {
            var control = Factory.UserInterface.Buttons.PictureButton;
            var sizeValue = new Size(24, 24);
            control.MinimumSize = sizeValue;
            control.MaximumSize = sizeValue;
            control.Size = sizeValue;
            var bitmapImage = BitmapResources.sum.ToBitmap();
            bitmapImage.MakeTransparent(Color.White);
            control.BackgroundImage = bitmapImage;
            control.Click += action;
            control.TabStop = false;
            return control;
        }

        /// <summary>
        /// Expenses rows are regenerated only for goods-level data with distribution on, and only
        /// when D45_SND is CarriageIncreasesPrice, or CarriageAsSeparateDeclaration for a
        /// transaction-value-method good. In every other case the existing rows are just
        /// re-totalled. The expenses list is refreshed only if it has already been built.
        /// </summary>
        private void UpdateSummaryFields() {
            // Example: goods-level data with distribution on and D45_SND equal to
            // CarriageAsSeparateDeclaration regenerates rows only if the good uses the transaction
            // value method; with CarriageIncreasesPrice it regenerates regardless of method.
            if (dataSource.IsGoodData && dataSource.DistributeToGoods && (dataSource.BD.Header.D45.D45_SND.Value == (int) ESND.CarriageIncreasesPrice || (dataSource.BD.Header.D45.D45_SND.Value == (int) ESND.CarriageAsSeparateDeclaration && dataSource.Good.IsTransactionValueMethod))) {
                dataSource.CalculateExpensesRows();
                if (MifListDescriptor != null)
                    MifListDescriptor.PerformRefreshData();
            }
            // Runs in every case, after any regeneration above, so the totals below always reflect
            // the current rows.
            dataSource.Rows.RefreshExpenses();
            StatisticalWorthInput.UpdateBinding();
            CifWorthInput.UpdateBinding();
            ExpensesSumInput.UpdateBinding();
            VatSumInput.UpdateBinding();
        }


        /// <summary>
        /// Errors from the calculation are shown as a warning instead of leaving the click handler,
        /// and the value box is then not rebound.
        /// </summary>
        private void CalculateActualSum(object sender, EventArgs e) {
            try {
                dataSource.Rows.CalculateActualSum(isFromTransactionValue: false);
                ActualValueNumberBox.UpdateBinding();
            }
            catch (Exception ex) {
                UiWarnBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Recalculates brutto, netto and actual sum in that order, rebinding each box after its
        /// step; if a step throws, earlier results stay and later steps are skipped.
        /// </summary>
        private void CalculateMass(object sender, EventArgs e) {
            try {
                dataSource.Rows.CalculateBruttoMass(isFromTransactionValue: false);
                ActualBruttoNumberBox.UpdateBinding();
                dataSource.Rows.CalculateNettoMass(isFromTransactionValue: false);
                ActualNettoNumberBox.UpdateBinding();
                dataSource.Rows.CalculateActualSum(isFromTransactionValue: false);
                ActualValueNumberBox.UpdateBinding();
            }
            catch (Exception ex) {
                UiWarnBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same row calculation as the actual sum, switched to transaction values by the
        /// flag.
        /// </summary>
        private void CalculateTransactionSum(object sender, EventArgs e) {
            try {
                dataSource.Rows.CalculateActualSum(isFromTransactionValue: true);
                TransactionValueNumberBox.UpdateBinding();
            }
            catch (Exception ex) {
                UiWarnBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Recalculates only brutto mass; the transaction netto box is not touched here.
        /// </summary>
        private void CalculateTransactionMass(object sender, EventArgs e) {
            try {
                dataSource.Rows.CalculateBruttoMass(isFromTransactionValue: true);
                TransactionBruttoNumberBox.UpdateBinding();
            }
            catch (Exception ex) {
                UiWarnBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Raised after the base screen update, so subscribers see screen elements already
        /// refreshed by the base class.
        /// </summary>
        public event Action UpdateScreenElementsRequest;


        public override void UpdateScreenElements() {
            base.UpdateScreenElements();

            if (UpdateScreenElementsRequest != null)
                UpdateScreenElementsRequest();
        }

        /// <summary>
        /// The flag starts true and is cleared only in the catch blocks. Committing the edit and
        /// writing to BD happen before the calculator runs, so it works on committed data;
        /// AfterSave and PerformSaveEvent run only if every step succeeds.
        /// </summary>
        public override async Task Save() {
            IsSaveActionSuccess = true;
            try {
                await Task.CompletedTask;
                IsSaveActionSuccess = true;
                ClearExceptions();
                OriginalDataSource.CommitEdit();
                OriginalDataSource.CommitToBd();

                var calculator = new MIFCalculator {
                    BD = OriginalDataSource.BD,
                    Mode = MIFMode.AfterSave
                };
                // The calculator receives the good only for goods-level data; otherwise it works
                // on BD alone.
                if (dataSource.IsGoodData)
                    calculator.Good = OriginalDataSource.Good;

                var args = new DataTaskEventArgs(Lang.GetString("MIFCalculation"), calculator, true);
                UiSystem.RunDataTaskForm(args, true);
                // A calculator failure is rethrown here and lands in the general catch below,
                // which shows it and marks the save as failed.
                if (calculator.IsError)
                    throw calculator.Exception;

                AfterSave();
                PerformSaveEvent();
            }
            catch (OrmIntegrityException ex) {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
                // The exception names the offending object and member; the matching bound control,
                // if any, gets focus so the user lands on the field to correct.
                var control = GetControlByBinding(ex.Sender, ex.Member);
                if (control != null)
                    await UiSystem.StartNew(() => control.Focus());
            }
            catch (OrmErrorHandlerException ex) {
                // This exception type is marked as failed and passed on to the caller instead of
                // being shown here.
                IsSaveActionSuccess = false;
                throw ex;
            }
            catch (Exception ex) {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            finally {
                // Runs on every path, including the rethrow above, so collected exceptions are
                // always displayed.
                ShowExceptions();
            }
        }
    }

    public class ActualSumsUiModelDescriptor : UiModelDescriptor<MIFUiModelController> {
        public ActualSumsUiModelDescriptor(MIFUiModelController controller) : base(controller) {
        }

        public ActualSumsUiModelDescriptor() {
        }

        /// <summary>
        /// Lays out one row: brutto, netto, a "kg" label, actual value, a currency control,
        /// main-currency value and caption, then the mass sum button.
        /// </summary>
        protected override void InitializeComponents() {
            base.InitializeComponents();
            Add(controller.ActualBruttoNumberBox)
                .Add(controller.ActualNettoNumberBox)
                .Add("kg", 1)
                .Add(controller.ActualValueNumberBox);
            // Goods-level data shows the currency as view text; otherwise the editable picker is
            // placed.
            if (controller.DataSource.IsGoodData)
                Add(controller.ActualValueCurrencyTextBox);
            else
                Add(controller.ActualValueCurrencyPicker);
            Add(controller.MainCurrencyValueNumberBox)
                .Add(controller.MainCurrencyTextBox)
                .Add(controller.MassCountButton);
            // Ends the row so later components start on a new line.
            Add(new UiModelNextLine());
        }
    }
}
