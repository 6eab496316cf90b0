/*
 * Hosts the excise calculation dialog as a fixed-size window around ExciseSumUiModelDescriptor.
 * Initialize starts an edit on the ManualTaxItem. The edit is committed when the controller
 * reports a finished calculation, and cancelled if Cancel is clicked before that. GetControl must
 * follow Initialize, because it reads the item's rates to size the window and hands the item to
 * the controller.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.BD.Goods;
using System.Drawing;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.Header;


namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class ExciseSumUiModelForm : UiModelForm
    {
        private ManualTaxItem dataSource;
        /// <summary>
        /// This is set only by the calculated event, so a later cancel does not undo an edit that
        /// was already committed.
        /// </summary>
        private bool taxCalculated = false;
        public ExciseSumUiModelForm() : base() 
        {
            UiFormStyle = UiFormStyle.DialogFormStyle;
            Text = Lang.GetString("ExciseTaxCalculation");
        }
        public void Initialize(Klevas.Core.Controls.Factory factory, ManualTaxItem src)
        {
            dataSource = src;
            // The edit begun here is closed either by CommitEdit in Controller_TaxCalculatedEvent
            // or by CancelEdit in OnCancelClick.
            dataSource.BeginEdit();
            base.Initialize(factory);
        }

        public override IUiControl GetControl()
        {
            var f = base.GetControl() as IUiForm;
            f.IsSaveLocationMode = false;
            f.AutoAdjustDimensions = false;
            f.Size = new System.Drawing.Size(600, 210);
            // Minimum and maximum are both set to the computed height, which, with Resizable off,
            // locks the window at that size and 600 wide.
            int h = GetHeight();
            f.MaximumSize = new System.Drawing.Size(600, h);
            f.MinimumSize = new System.Drawing.Size(600, h);
            f.MaximizeBox = false;
            f.Resizable = false;
            CloseOnEscape = true;
            
            var controller = new ExciseSumUiModelController(Factory, dataSource);
            controller.TaxCalculatedEvent += Controller_TaxCalculatedEvent;
            
            var mdd = new ExciseSumUiModelDescriptor(controller);
            mdd.Initialize(Factory);

            var c = mdd.GetControl();
            c.UiPadding = new UiPadding(11);
            c.UiDockStyle = UiDockStyle.DockFill;
            c.UiPadding = new UiPadding(11);
            f.AddControl(c);
            return f;
        }
        private void Controller_TaxCalculatedEvent(object sender, EventArgs e)
        {
            taxCalculated = true;
            dataSource.CommitEdit();
            Close();

        }

        /// <summary>
        /// This mirrors the descriptor's four section tests. With norma_c and norma_k above zero,
        /// the height is 200 + 100 + 150 = 450. A section changed there needs the matching change
        /// here.
        /// </summary>
        private int GetHeight()
        {
            int height = 200;
            if (dataSource.Akcizas.norma_c > 0) height += 100;
            if (dataSource.Akcizas.norma_s > 0) height += 80;
            if (dataSource.Akcizas.norma_v > 0) height += 80;
            if (dataSource.Akcizas.norma_k > 0) height += 150;
            
            return height;
        }
        /// <summary>
        /// After the base refresh, each nested control whose model is a descriptor with a
        /// controller has that controller update its screen elements.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            List<IUiControl> l = UiForm.GetIUiControls(true);
            foreach (var item in l.Where<IUiControl>(item => item.Model != null && item.Model is IUiModelDescriptor))
            {
                IUiModelDescriptor md = item.Model as IUiModelDescriptor;
                if (md != null && md.Controller != null)
                    md.Controller.UpdateScreenElements();
            }
        }

        public override void OnCancelClick(object sender, EventArgs e)
        {
            if (!taxCalculated)
                dataSource.CancelEdit();
            base.OnCancelClick(sender, e);
        }
    }
}
