/*
 * Lays out the transaction sums panel on one line: brutto, netto, value and its currency, then the
 * two count buttons, ending with a line break. MIFUiModelDescriptor.GetTransactionSumsContainer
 * builds it from the shared controller's controls.
 */
namespace Fendezo.Muitine.Customs.Bd.MIF
{
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Customs.BD;

    public class TransactionSumsUiModelDescriptor : UiModelDescriptor<MIFUiModelController>
    {
        public TransactionSumsUiModelDescriptor(MIFUiModelController controller)
            : base(controller)
        {
        }

        public TransactionSumsUiModelDescriptor()
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(this.controller.TransactionBruttoNumberBox, false)
                .Add(this.controller.TransactionNettoNumberBox, false)
                .Add(this.controller.TransactionValueNumberBox, false)
                .Add(this.controller.TransactionValueCurrencyPicker, false)
                .Add(this.controller.TransactionSumCountButton, false)
                .Add(this.controller.TransactionMassCountButton, false)
                .Add(new UiModelNextLine(), false);
        }
    }
}
