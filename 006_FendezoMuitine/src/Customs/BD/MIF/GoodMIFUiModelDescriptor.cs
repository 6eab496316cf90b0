/*
 * Builds the per-good layout of the MIF form. Only the actual-sums panel, the expenses list and
 * the summary grid follow the base rows. On each update the distribution checkboxes are locked and
 * the count buttons are hidden. Unlike the declaration layout it has no transaction panel, so it
 * does no ContractGoods switching.
 */
namespace Fendezo.Muitine.Customs.Bd.MIF
{
    using Fendezo.Klevas.Core.Controls;

    public class GoodMIFUiModelDescriptor : MIFUiModelDescriptor
    {
        private IUiControl actualSumsContainer;

        public GoodMIFUiModelDescriptor(MIFUiModelController controller)
            : base(controller)
        {
        }

        public GoodMIFUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // These good-level captions differ from the total-mass captions that the declaration
            // layout uses for the same boxes.
            controller.ActualBruttoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("MassBruttoL35");
            controller.ActualNettoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("MassNettoL38");

            this.actualSumsContainer = GetActualSumsContainer();

            Add(this.actualSumsContainer, false);
            Add(new UiModelGroupSeparator(Fendezo.Klevas.Lang.GetString("PapildomosIslaidos")), false);

            Add(controller.ExpensesListContainer, false);
            Add(new UiModelGroupSimple(), false);

            Add(this.GetSummaryContainer(), false);
        }

        protected override void UpdateScreenElements()
        {
            try
            {
                // The layout is suspended for the batch of changes and resumed in finally,
                // including after the early return.
                if (this.Control != null)
                    this.Control.GetRootContainer().SuspendLayout();

                // A document that cannot be saved makes the form and the expenses list read-only
                // and returns before the base call, so no update request reaches the form.
                if (this.controller.DataSource.BD.CanSave == false)
                {
                    this.controller.IsEditMode = false;
                    this.controller.ExpensesListContainer.IsEditMode = false;

                    if (this.controller.MifListDescriptor.Header != null)
                        this.controller.MifListDescriptor.Header.Visible = false;

                    return;
                }

                // For a good, both distribution checkboxes stay read-only even when the document
                // can be saved.
                this.controller.DistributeToGoodsCheckBox.IsEditMode = false;
                this.controller.OnlyContractGoodsCheckBox.IsEditMode = false;

                // Brutto stays editable while DistributeToGoods is true, but both count buttons
                // are hidden in every case.
                this.controller.ActualBruttoNumberBox.IsEditMode = this.controller.DataSource.DistributeToGoods;
                this.controller.MassCountButton.Visible = false;

                this.controller.ActualSumCountButton.Visible = false;

                base.UpdateScreenElements();
            }
            finally
            {
                if (this.Control != null)
                    this.Control.GetRootContainer().ResumeLayout(false);
            }
        }
    }
}
