/*
 * Dialog listing transit goods, with a ribbon holding a Calculate button and a footer showing the
 * sum of the goods' item values. The constructor subscribes to each good's change events so the
 * footer total is recomputed after edits. GetControl adds the toolbar and footer and fixes the
 * form at 700×300. The list descriptor comes from a caller-supplied getter, and Calculate runs a
 * TransitTaxesCalculatorRunner over the same goods list through the BD document's task runner.
 */
using System;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class TransitTaxesListUiModelForm<T> : DataListUiModelForm<T> where T : OrmEntityRow
    {
        /// <summary>
        /// GetListDescriptor invokes this getter with dataSource and casts the result, so it must
        /// be supplied and must return a TransitTaxesUiModelListDescriptor.
        /// </summary>
        readonly Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter;
        readonly string informationType;
        readonly IMuitineControlsFactory controlsFactory;
        readonly DocumentGroup dataSource;
        TransitGoodsList goodsList = null;
        IUiRibbonButton calculateButton;
        IUiBindableControl footerControl;

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = (TransitTaxesUiModelListDescriptor) listDescriptorGetter(dataSource);
            descriptor.ControlsFactory = controlsFactory;
            return descriptor;
        }

        protected override void SetFormCaption() => Text = informationType;

        public TransitTaxesListUiModelForm(DocumentGroup dataSource, string informationType, 
            Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null,
            IMuitineControlsFactory controlsFactory = null, TransitGoodsList goodsList = null)
        { 
            this.dataSource = dataSource;
            this.controlsFactory = controlsFactory;
            this.informationType = informationType;
            this.listDescriptorGetter = listDescriptorGetter;
            this.goodsList = goodsList;
            // Although optional in the signature, goodsList is iterated here, so callers must pass
            // a list. Either a change to a good's info or a validated change to its item value
            // refreshes the footer total.
            this.goodsList.ForEach(it =>
            {
                it.InfoChanged += (sender) => CalculateTotal();
                it.ItemValue.ValueChangedAfterValidation += (sender, e) => CalculateTotal();
            });
            CloseOnEscape = true;
            UiFormStyle = UiFormStyle.FormDialogMinWidth;
            SetFormCaption();
        }

        public override IUiControl GetControl()
        {
            IUiForm formControl = base.GetControl() as IUiForm;
            IUiRibbon toolBar = GetToolbar();
            IUiControl footer = GetFooter();
            formControl.AddControl(toolBar);
            formControl.AddControl(footer);
            // Size and MaximumSize are both 700×300, so the dialog cannot be enlarged beyond its
            // initial size.
            formControl.Size = new Size(700, 300);
            formControl.IsSaveLocationMode = true;
            formControl.MaximumSize = new Size(700, 300);
            return formControl;
        }

        IUiRibbon GetToolbar()
        {
            var control = Factory.UserInterface.Toolbars.Ribbon;
            // If ribbon setup throws, the error is shown and the partly built ribbon is still
            // returned, so the form still opens.
            try
            {
                control.Size = new Size(400, 75);
                control.UiDockStyle = UiDockStyle.Top;
                control.CaptionBarVisible = false;

                var tab = Factory.UserInterface.Toolbars.RibbonTab;
                tab.Text = Lang.GetString("Tab");
                control.UiTabs.Add(tab);

                var tabPanel = Factory.UserInterface.Toolbars.RibbonPanel;
                tabPanel.Text = Lang.GetString("Veiksmai");
                tab.UiPanels.Add(tabPanel);

                // The same localized string serves as both caption and tooltip, and clicking the
                // button runs CalculateTaxes.
                calculateButton = GetButton(BitmapResources.gryni, Lang.GetString("Calculate"),
                    Lang.GetString("Calculate"), () => CalculateTaxes());
                tabPanel.UiItems.Add(calculateButton);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex, null);
            }
            return control;
        }
        
        IUiControl GetFooter()
        {
            footerControl = Factory.UserInterface.TextBoxes.CaptionTextBox;
            try
            {
                footerControl.Size = new Size(400, 75);
                footerControl.UiDockStyle = UiDockStyle.Bottom;
                footerControl.Font = new Font(FontFamily.GenericMonospace, footerControl.Font.Size);
                // The first total is computed here, after footerControl has been assigned, because
                // CalculateTotal writes to its Text.
                CalculateTotal();
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex, null);
            }
            return footerControl;
        }

        /// <summary>
        /// Sums ItemValueDecimal.Value over every good, so values 10.5 and 4 show a total of 14.5,
        /// and an empty list shows 0. The number is formatted with the current culture.
        /// </summary>
        void CalculateTotal() => 
            footerControl.Text = string.Format("Viso.: {0}", goodsList.Sum(it => it.ItemValueDecimal.Value));
        
        void CalculateTaxes()
        {	
            // The as-cast requires dataSource to be a BDDocument, because the next line reads
            // EnvironmentCore from it.
            BDDocument doc = dataSource as BDDocument;
            var taxesCalculatorRunner = new TransitTaxesCalculatorRunner(doc.EnvironmentCore, goodsList)
            {
                ThrowsException = false
            };
            doc.ExecuteDataTaskRunner("Taxes calculator", taxesCalculatorRunner);
        }
        
        IUiRibbonButton GetButton(Bitmap bitmap, string caption, string tooltip, Action action = null)
        {
            var control = Factory.UserInterface.Toolbars.RibbonButton;
            control.UiMinSizeMode = UiRibbonElementSizeMode.CompactWidth;
            control.UiMaxSizeMode = UiRibbonElementSizeMode.CompactWidth;

            if (bitmap != null)
            {
              bitmap.MakeTransparent(Color.White);
              // MakeTransparent changes the caller's bitmap in place, turning white pixels
              // transparent before the 24×24 large and 16×16 small thumbnails are taken.
              control.Image = bitmap.GetThumbnailImage(24, 24, null, new IntPtr());
              control.SmallImage = bitmap.GetThumbnailImage(16, 16, null, new IntPtr());
            }
            
            // The click handler is attached only when an action is given; otherwise the button has
            // no click behaviour of its own.
            if (action != null) control.Click += (sender, e) => action();
            control.ToolTipText = tooltip;
            control.Text = caption;
            return control;
        }

        protected override void AfterFormClosed()
        {
            base.AfterFormClosed();
        }
    }
}
