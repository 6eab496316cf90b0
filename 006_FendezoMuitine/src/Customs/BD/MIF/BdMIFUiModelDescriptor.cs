/*
 * Builds the declaration-level layout of the MIF form. Below the base checkbox rows it adds an
 * actual-sums panel, a transaction-sums panel, an expenses list and a summary grid. It then keeps
 * their edit modes and visibility in step with the bound data. InitializeComponents adds the
 * panels once, in display order. UpdateScreenElements runs again on every update request and shows
 * one of the two sums panels, chosen by ContractGoods.
 */
namespace Fendezo.Muitine.Customs.Bd.MIF
{
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Customs.BD;

    public class BdMIFUiModelDescriptor : MIFUiModelDescriptor
    {
        /// <summary>
        /// Both panel fields are kept because UpdateScreenElements flips the visibility and edit
        /// mode of panels that InitializeComponents builds only once.
        /// </summary>
        private IUiControl actualSumsContainer;
        private IUiControl transactionSumsContainer;

        public BdMIFUiModelDescriptor(MIFUiModelController controller)
            : base(controller)
        {
        }

        public BdMIFUiModelDescriptor()
        {
        }
        protected override void InitializeComponents()
        {
            // The base call must come first: it creates SumsSeparator and adds the checkbox rows,
            // so the panels added here appear below them.
            base.InitializeComponents();
            // Both the actual and the transaction brutto/netto pairs get the same total-mass
            // captions, so the two sums panels label their mass boxes alike.
            controller.ActualBruttoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("TotalMassBrutto");
            controller.ActualNettoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("TotalMassNetto");

            controller.TransactionBruttoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("TotalMassBrutto");
            controller.TransactionNettoNumberBox.Caption = Fendezo.Klevas.Lang.GetString("TotalMassNetto");

            this.transactionSumsContainer = this.GetTransactionSumsContainer();

            this.actualSumsContainer = GetActualSumsContainer();

            // Both sums panels are always added, and only visibility decides which one the user
            // sees, so a ContractGoods change needs no rebuild.
            Add(this.actualSumsContainer, false);

            Add(transactionSumsContainer, false);
            Add(new UiModelGroupSeparator(Fendezo.Klevas.Lang.GetString("PapildomosIslaidos")), false);

            Add(controller.ExpensesListContainer, false);
            Add(new UiModelGroupSimple(), false);

            Add(this.GetSummaryContainer(), false);
        }

        protected override void UpdateScreenElements()
        {
            try
            {
                // Layout is suspended so the many visibility changes below cause a single
                // relayout, and the finally block resumes it even on the early return or an
                // exception.
                if (this.Control != null)
                    this.Control.GetRootContainer().SuspendLayout();

                // When the document cannot be saved, everything is made read-only and the method
                // returns before the base call, so UpdateScreenElementsRequest is not raised on
                // this path.
                if (this.controller.DataSource.BD.CanSave == false)
                {
                    this.controller.IsEditMode = false;
                    this.controller.ExpensesListContainer.IsEditMode = false;
                    this.actualSumsContainer.IsEditMode = false;

                    if (this.controller.MifListDescriptor.Header != null)
                        this.controller.MifListDescriptor.Header.Visible = false;

                    return;
                }

                this.controller.DistributeToGoodsCheckBox.IsEditMode = true;
                // OnlyContractGoods can be edited only while DistributeToGoods is on, and
                // DistributeToGoods itself is always editable here.
                this.controller.OnlyContractGoodsCheckBox.IsEditMode = this.controller.DataSource.DistributeToGoods;

                // The expenses list and the list header are editable and visible only when
                // expenses are distributed to goods.
                if (this.controller.DataSource.DistributeToGoods)
                {
                    this.controller.ExpensesListContainer.IsEditMode = true;
                    if (this.controller.MifListDescriptor.Header != null)
                        this.controller.MifListDescriptor.Header.Visible = true;
                }
                else
                {
                    this.controller.ExpensesListContainer.IsEditMode = false;
                    if (this.controller.MifListDescriptor.Header != null)
                        this.controller.MifListDescriptor.Header.Visible = false;
                }

                // Example: if ContractGoods is false, the actual panel shows with the plain
                // separator caption; if it is true, the transaction panel shows and the caption
                // adds the method text in parentheses.
                if (this.controller.DataSource.ContractGoods == false)
                {
                    actualSumsContainer.Visible = true;
                    this.transactionSumsContainer.Visible = false;
                    SumsSeparator.Caption = Klevas.Lang.GetString("DalinimoKriterijai");
                }
                else
                {
                    transactionSumsContainer.Visible = true;
                    actualSumsContainer.Visible = false;
                    SumsSeparator.Caption = $"{Klevas.Lang.GetString("DalinimoKriterijai")} ({Klevas.Lang.GetString("PrekiuSandorioMetodo")})";
                }

                // The actual brutto box is editable, and the mass count button visible, under the
                // same DistributeToGoods condition.
                this.controller.ActualBruttoNumberBox.IsEditMode = this.controller.DataSource.DistributeToGoods;
                if (this.controller.DataSource.DistributeToGoods)
                    this.controller.MassCountButton.Visible = true;
                else
                    this.controller.MassCountButton.Visible = false;

                // The base call raises UpdateScreenElementsRequest last, after every state above
                // is settled.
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
