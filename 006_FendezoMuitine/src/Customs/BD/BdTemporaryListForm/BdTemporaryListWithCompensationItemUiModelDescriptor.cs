/*
 * Lays out a temporarily exported good that has a compensation product. The first row holds seven
 * localized captions and the next row the controller's fields plus an edit button, followed by the
 * taxes list and the totals. The fields cannot be changed in place; the button opens a
 * TemporaryItemTaxesUiModelForm over the same controller data source. Each finished edit in the
 * taxes list is forwarded to the controller.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Goods.CompensationProducts;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.BdPildymasForms;
using Fendezo.Muitine.Customs.Bd.Taxes;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd.BdTemporaryListForm
{
    public class BdTemporaryListWithCompensationItemUiModelDescriptor : UiModelDescriptor<TemporaryItemTaxesUiModelController>
    {
        /// <summary>
        /// List of tax rows supplied by the owning form. InitializeComponents initializes it with
        /// this descriptor's Factory before taking its control.
        /// </summary>
        private UiModelBaseListDescriptor listDescriptor;
        /// <summary>
        /// The good whose compensation product is edited. EditCompensationProduct passes it to the
        /// dialog and takes its Bd document from it.
        /// </summary>
        private readonly BDGood good;

        public BdTemporaryListWithCompensationItemUiModelDescriptor() : base() { }
        public BdTemporaryListWithCompensationItemUiModelDescriptor(TemporaryItemTaxesUiModelController controller, UiModelBaseListDescriptor listDescriptor, BDGood good) : base(controller)
        {
            this.listDescriptor = listDescriptor;
            this.good = good;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            listDescriptor.EditModeFinished += (sender) => controller.TaxesList_ItemChangedOrAdded(0, sender);

            listDescriptor.Initialize(Factory);

            IUiControl taxes = listDescriptor.GetControl();

            // Bound to the data source's MSuma and disabled below, so the sum is shown but cannot
            // be typed here.
            IUiControl cSumBox = controller.GetDocumentNumberTextBox(controller.DataSource.MSuma);

            IUiControl editBtn = controller.GetButton(Lang.GetString("Redaguoti"), () => EditCompensationProduct(), new Size(100, 18));

            UiModelGroupSeparator cGroup = new UiModelGroupSeparator(Lang.GetString("CompensationProductCaption"));

            controller.HorizontalTotals = true;
            cGroup.HasGridLines = true;
            cGroup.GridLinesNoMargins = false;  

            taxes.Height = 330;
            taxes.UiDockStyle = UiDockStyle.Fill;

            // All row fields are disabled, which makes the row read-only. The three pickers are
            // narrowed to width 40 so that the row fits.
            cSumBox.Enabled = false;
            controller.D33.Enabled = false;
            controller.QuantityNumberBox.Enabled = false;
            controller.UnitsPicker.Enabled= false;
            controller.UnitsPicker.Width = 40;
            controller.WorthNumberBox.Enabled = false;
            controller.PreferPicker.Enabled = false;
            controller.PreferPicker.Width = 40;
            controller.KSalisPicker.Enabled = false;
            controller.KSalisPicker.Width = 40;

            this.Add(cGroup);
            // The seven captions line up in order with the seven data controls added in the next
            // two statements, so the two rows must be changed together.
            this.Add(controller.GetLabelControl(Lang.GetString("PkKodas"))).Add(controller.GetLabelControl(Lang.GetString("kiekis")));
            this.Add(controller.GetLabelControl(Lang.GetString("mat_vnt_"))).Add(controller.GetLabelControl(Lang.GetString("Worth")));
            this.Add(controller.GetLabelControl(Lang.GetString("Prefe"))).Add(controller.GetLabelControl(Lang.GetString("Salis")));
            this.Add(controller.GetLabelControl(Lang.GetString("taxessum"))).Add(new UiModelNextLine());

            this.
                Add(controller.D33).Add(controller.QuantityNumberBox).Add(controller.UnitsPicker).Add(controller.WorthNumberBox);
            this.
                Add(controller.PreferPicker).Add(controller.KSalisPicker).Add(cSumBox).Add(editBtn);
            this.
                    Add(new UiModelGroupSeparator(Lang.GetString("GoodsWhichTemporarelyTakenToRecycle"))).Add(new UiModelNextLine())
                    .Add(taxes);

            this.
                    Add(new UiModelNextLine()).Add(controller.TotalStrings);
        }

        /// <summary>
        /// Inside the dialog factory, the controller's DataSource gets its Document set to the
        /// good's Bd before the dialog is initialized with that data source. The dialog therefore
        /// works on the same row and sees the good's document.
        /// </summary>
        private void EditCompensationProduct()
        {
            UiSystem.ShowDialog(() =>
            {
                TemporaryItemTaxesUiModelForm dialog = new TemporaryItemTaxesUiModelForm(good, "KP8");
                controller.DataSource.Document = good.Bd;
                dialog.Initialize(Factory, controller.DataSource);
                return dialog.GetControl() as IUiForm;
            });
        }
    }
}
