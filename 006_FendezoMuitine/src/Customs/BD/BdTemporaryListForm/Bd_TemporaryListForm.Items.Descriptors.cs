/*
 * Shows the taxes for temporarily imported goods for one good in a fixed-size settings-style
 * window. The constructor keeps the good and resolves a goods list descriptor through the getter
 * the caller passes in. It hands the controls factory to that descriptor when the descriptor can
 * hold one. GetControl then builds an edit-mode tax controller for the good and wraps it, together
 * with the list descriptor, in an item descriptor. That item descriptor's control is docked at the
 * top of the form.
 */
using System;
using System.Drawing;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Goods.CompensationProducts;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.Bd.BdTemporaryListForm
{
    public class BdTemporaryListLIPItemsUiModelForm : UiModelForm
    {
        /// <summary>
        /// Resolved once in the constructor and reused by every GetControl call when the item
        /// descriptor is built.
        /// </summary>
        private readonly UiModelBaseListDescriptor tempExportedGoodsListDescriptor;
        /// <summary>
        /// Set with an as-cast, so it is null when the group passed in is not a BDGood.
        /// </summary>
        private readonly BDGood good;

        public BdTemporaryListLIPItemsUiModelForm(DocumentGroup good,
            Func<DocumentGroup, IUiModelListDescriptor> tempExportedGoodsListDescriptorGetter = null,
            IMuitineControlsFactory controlsFactory = null)
        {
            this.good = good as BDGood;
            Text = Lang.GetString("TaxesForTemporaryImportedGoods");
            // Runs after good is assigned because the getter is invoked with good.
            tempExportedGoodsListDescriptor = GetTempExportedGoodsListDescriptor(tempExportedGoodsListDescriptorGetter,
                controlsFactory);
            UiFormStyle = UiFormStyle.SettingsWindow;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            IUiForm result = base.GetControl() as IUiForm;
            // Equal size, minimum and maximum of 900x530, with maximize and resizing off, pin the
            // window to one size; saving the window location is turned off as well.
            result.IsSaveLocationMode = false;
            result.AutoAdjustDimensions = false;
            result.Size = new Size(900, 530);
            result.MaximumSize = new Size(900, 530);
            result.MinimumSize = new Size(900, 530);
            result.MaximizeBox = false;
            result.Resizable = false;
            CloseOnEscape = true;
            
            // Each call creates a new controller and descriptor, so the form reflects the good as
            // it is when the control is built.
            var controller = GetController();
            var descriptor = new BdTemporaryListLIPItemUiModelDescriptor(controller, tempExportedGoodsListDescriptor, good);
            descriptor.Initialize(Factory);
            IUiControl descriptorControl = descriptor.GetControl();
            descriptorControl.UiPadding = new UiPadding(11);
            descriptorControl.UiDockStyle = UiDockStyle.Top;
            descriptorControl.UiPadding = new UiPadding(11);
            result.AddControl(descriptorControl);
            return result;
        }

        private UiModelBaseListDescriptor GetTempExportedGoodsListDescriptor(Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter, IMuitineControlsFactory controlsFactory)
        {
            UiModelBaseListDescriptor listDescriptor = listDescriptorGetter(good) as UiModelBaseListDescriptor;
            // Only descriptors implementing the holder interface receive the controls factory; any
            // other descriptor is returned unchanged.
            if (listDescriptor is IMuitineControlsFactoryHolder instructionStepHolder)
                instructionStepHolder.ControlsFactory = controlsFactory;
            return listDescriptor;
        }

        private TemporaryItemTaxesUiModelController GetController()
        {
            var controller = new TemporaryItemTaxesUiModelController(Factory,
                new TemporaryImportedProduct(good), good, "KP7");
            // Edit mode is set before the controller reaches the descriptor that lays out its
            // fields.
            controller.IsEditMode = true;
            return controller;
        }

    }
}
