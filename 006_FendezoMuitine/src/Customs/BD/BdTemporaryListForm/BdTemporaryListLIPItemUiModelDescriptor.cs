/*
 * Lays out the taxes list for temporarily exported goods under a localized separator, followed by
 * the controller's totals arranged horizontally. Each finished edit in the list is forwarded to
 * the controller's TaxesList_ItemChangedOrAdded.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bd.Taxes;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd.BdTemporaryListForm
{
    public class BdTemporaryListLIPItemUiModelDescriptor : UiModelDescriptor<TemporaryItemTaxesUiModelController>
    {
        private UiModelBaseListDescriptor listDescriptor;
        private readonly BDGood good;

        public BdTemporaryListLIPItemUiModelDescriptor() : base() { }
        public BdTemporaryListLIPItemUiModelDescriptor(TemporaryItemTaxesUiModelController controller, UiModelBaseListDescriptor listDescriptor, BDGood good) :base(controller)
		{
            this.listDescriptor = listDescriptor;
            this.good = good;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The handler is attached before the list descriptor is initialized, so it is in place
            // before the list control exists. The first argument passed is always 0.
            listDescriptor.EditModeFinished += (sender) => controller.TaxesList_ItemChangedOrAdded(0, sender);

            listDescriptor.Initialize(Factory);

            // The list control is requested only after Initialize. It is then given a fixed height
            // of 420 and docked to fill.
            IUiControl taxes = listDescriptor.GetControl();

            taxes.Height = 420;
            taxes.UiDockStyle = UiDockStyle.Fill;

            controller.HorizontalTotals = true;

            this.
                    Add(new UiModelGroupSeparator(Lang.GetString("GoodsWhichTemporarelyTakenToRecycle"))).Add(new UiModelNextLine())
                    .Add(taxes);

            this.
                    Add(new UiModelNextLine()).Add(controller.TotalStrings);
        }
    }
}
