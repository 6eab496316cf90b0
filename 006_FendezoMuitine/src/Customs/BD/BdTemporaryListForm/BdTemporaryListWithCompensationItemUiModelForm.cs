/*
 * Child form that hosts the compensation-product tax table for one good. The constructor resolves
 * the taxes list descriptor through a caller-supplied getter. GetControl then fixes the window
 * size and builds a controller over the good's compensation product header, creating that header
 * when it is missing. Finally it docks the descriptor's control into the form.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Goods.CompensationProducts;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.Taxes;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd.BdTemporaryListForm
{
    public class BdTemporaryListWithCompensationItemUiModelForm : UiModelForm
    {
        /// <summary>
        /// Produced once in the constructor and reused by every GetControl call.
        /// </summary>
        readonly UiModelBaseListDescriptor tempExportedGoodsListDescriptor;
        readonly BDGood good;

        /// <summary>
        /// The getter is invoked unconditionally, so it must be supplied despite its null default.
        /// A good that is not a BDGood leaves the good field null.
        /// </summary>
        public BdTemporaryListWithCompensationItemUiModelForm(DocumentGroup good,
            Func<DocumentGroup, IUiModelListDescriptor> tempExportedGoodsListDescriptorGetter = null,
            IMuitineControlsFactory controlsFactory = null) : base()
        {
            this.good = good as BDGood;
            this.Text = Lang.GetString("TaxesForReimportedProductsCalculationTable");
            tempExportedGoodsListDescriptor = GetTempExportedGoodsListDescriptor(tempExportedGoodsListDescriptorGetter, controlsFactory);
            UiFormStyle = UiFormStyle.FixedChild;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.IsSaveLocationMode = false;
            form.AutoAdjustDimensions = false;
            // Size, maximum and minimum are all set to 900 by 530. With resizing, maximizing and
            // auto-adjust turned off, the form keeps exactly that size.
            form.Size = new Size(900, 530);
            form.MaximumSize = new Size(900, 530);
            form.MinimumSize = new Size(900, 530);
            form.MaximizeBox = false;
            form.Resizable = false;

            this.CloseOnEscape = true;

            // Each call builds a new controller and a new descriptor.
            TemporaryItemTaxesUiModelController controller = GetController();

            BdTemporaryListWithCompensationItemUiModelDescriptor descriptor = new BdTemporaryListWithCompensationItemUiModelDescriptor(controller, tempExportedGoodsListDescriptor, good);
            descriptor.Initialize(Factory);

            IUiControl taxListElement = descriptor.GetControl();
            taxListElement.UiPadding = new Fendezo.Klevas.Core.Controls.UiPadding(11);
            taxListElement.UiDockStyle = UiDockStyle.Fill;
            taxListElement.UiPadding = new Fendezo.Klevas.Core.Controls.UiPadding(11);
            form.AddControl(taxListElement);

            return form;
        }

        private UiModelBaseListDescriptor GetTempExportedGoodsListDescriptor(Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter, IMuitineControlsFactory controlsFactory)
        {
            UiModelBaseListDescriptor result = listDescriptorGetter(good) as UiModelBaseListDescriptor;
            // The controls factory is handed over only when the descriptor implements
            // IMuitineControlsFactoryHolder; otherwise it is dropped.
            if (result is IMuitineControlsFactoryHolder)
                ((IMuitineControlsFactoryHolder)result).ControlsFactory = controlsFactory;
            return result;
        }

        private TemporaryItemTaxesUiModelController GetController()
        {
            // The header is created on first use and stored on the good, so later calls reuse it.
            // The cast throws if the stored header is not a BDTemporaryListItem.
            if (good.CompensationProductHeader == null)
                good.CompensationProductHeader = CompensationProduct.CreateCompensationProductHeader(good);
            var result = new TemporaryItemTaxesUiModelController(this.Factory, (BDTemporaryListItem)good.CompensationProductHeader, good, "KP8");
            result.IsEditMode = true;
            return result;
        }
    }

}
