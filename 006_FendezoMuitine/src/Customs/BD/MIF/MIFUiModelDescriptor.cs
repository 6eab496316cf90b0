/*
 * Shared base for the MIF layouts. Both constructors register AfterInitializeComponent as the
 * extra initialization hook. That hook subscribes to the controller's update request and runs a
 * first UpdateScreenElements. Subclasses override UpdateScreenElements and call the base last,
 * which raises UpdateScreenElementsRequest to the owning form. The base also supplies factories
 * for the sums panels and the summary grid, which subclasses add in InitializeComponents.
 */
namespace Fendezo.Muitine.Customs.Bd.MIF
{
    using Fendezo.Klevas.Core.Controls;
    using System;
    using System.Drawing;

    public class MIFUiModelDescriptor : UiModelDescriptor<MIFUiModelController>
    {
        /// <summary>
        /// This is created in InitializeComponents, and subclasses change its caption through
        /// SumsSeparator; it is null until then.
        /// </summary>
        private UiModelGroupSeparator sumsSeparator;

        public MIFUiModelDescriptor(MIFUiModelController controller)
            : base(controller)
        {
            this.AdditionalInitializeFunction = new System.Action(this.AfterInitializeComponent);
        }

        public MIFUiModelDescriptor()
        {
            this.AdditionalInitializeFunction = new System.Action(this.AfterInitializeComponent);
        }

        /// <summary>
        /// Raised by the base UpdateScreenElements; MIFUiModelForm subscribes to it before calling
        /// Initialize.
        /// </summary>
        public event System.Action UpdateScreenElementsRequest;

        protected UiModelGroupSeparator SumsSeparator
        {
            get
            {
                return this.sumsSeparator;
            }
        }

        /// <summary>
        /// Wraps a nested descriptor bound to the same controller: it is initialized with this
        /// Factory, and its control gets a minimum size of 700 by 25.
        /// </summary>
        protected IUiControl GetActualSumsContainer()
        {
            ActualSumsUiModelDescriptor actualSumsContainer = new ActualSumsUiModelDescriptor(this.controller);
            actualSumsContainer.AutoSize = true;
            actualSumsContainer.Initialize(this.Factory);
            IUiControl control = actualSumsContainer.GetControl();
            control.MinimumSize = new Size(700, 25);

            return control;
        }

        /// <summary>
        /// The grid has 2 rows, or 3 for "IM". Both the good branch and the declaration
        /// branch fill rows 0 and 1. For "IM" the VAT row is set at index 2.
        /// </summary>
        protected IUiInputContainer GetSummaryContainer()
        {
            var inputContainer = Factory.UserInterface.Containers.InputContainer;
            // Captions go to index 0 and input views to index 1, so each row pairs a label with
            // its input.
            inputContainer.Initialize(2, this.controller.DataSource.BD.Header.D001.Value == "IM" ? 3 : 2);
            inputContainer.UiDockStyle = UiDockStyle.Top;

            // Good data shows statistical worth and then expenses; declaration data shows expenses
            // and then CIF worth.
            if (this.controller.DataSource.IsGoodData)
            {
                inputContainer.Set(this.controller.StatisticalWorthInput.CaptionControl, 0, 0);
                inputContainer.Set(this.controller.StatisticalWorthInput.View, 1, 0);
                inputContainer.Set(this.controller.ExpensesSumInput.CaptionControl, 0, 1);
                inputContainer.Set(this.controller.ExpensesSumInput.View, 1, 1);
            }
            else
            {
                inputContainer.Set(this.controller.ExpensesSumInput.CaptionControl, 0, 0);
                inputContainer.Set(this.controller.ExpensesSumInput.View, 1, 0);
                inputContainer.Set(this.controller.CifWorthInput.CaptionControl, 0, 1);
                inputContainer.Set(this.controller.CifWorthInput.View, 1, 1);
            }

            if (this.controller.DataSource.BD.Header.D001.Value == "IM")
            {
                inputContainer.Set(this.controller.VatSumInput.CaptionControl, 0, 2);
                inputContainer.Set(this.controller.VatSumInput.View, 1, 2);
            }

            return inputContainer;
        }

        protected IUiControl GetTransactionSumsContainer()
        {
            TransactionSumsUiModelDescriptor transactionSumsContainer = new TransactionSumsUiModelDescriptor(this.controller);
            transactionSumsContainer.AutoSize = true;
            transactionSumsContainer.Initialize(this.Factory);
            IUiControl control = transactionSumsContainer.GetControl();
            control.MinimumSize = new Size(700, 25);

            return control;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The separator is created before the checkbox rows but added after them, so panels
            // that subclasses add appear below it.
            this.sumsSeparator = new UiModelGroupSeparator(Fendezo.Klevas.Lang.GetString("DalinimoKriterijai"));

            Add(this.controller.DistributeToGoodsCheckBox, 2)
                .Add(new UiModelNextLine());


            // For any D001 other than "EK", an indent label and the OnlyContractGoods checkbox
            // follow on the next line.
            if (this.controller.DataSource.BD.Header.D001.Value != "EK")
                this.Add("       ", 1).Add(this.controller.OnlyContractGoodsCheckBox);
            this.Add(this.sumsSeparator);
        }

        /// <summary>
        /// By default this only raises the event; with no subscriber it does nothing.
        /// </summary>
        protected virtual void UpdateScreenElements() => this.UpdateScreenElementsRequest?.Invoke();

        /// <summary>
        /// Each run adds another handler to the controller's event, and it then performs the first
        /// screen update.
        /// </summary>
        private void AfterInitializeComponent()
        {
            controller.UpdateScreenElementsRequest += () => this.UpdateScreenElements();
            this.UpdateScreenElements();
        }
    }
}
