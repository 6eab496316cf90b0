/*
 * Drives the manual tax entry panel for a ManualTaxItem. The sum button opens ExciseSumUiModelForm
 * on the same item. If the item comes back with ExciseCalculated set, the read-only original-value
 * boxes are rebound and the selected button is enabled. That button copies the original basis,
 * rate and rounded sum into MPagr, MNorma and MSuma and enables the calculated button, which
 * raises TaxCalculatedEvent. The enabled flags fix the order in which these three steps can be
 * taken.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification.Akcizai;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.Bd.Taxes;
using System.Drawing;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using System;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
  public class ManualTaxUiModelController : MuitineDocumentUiModelController<ManualTaxItem>
    {
        public ManualTaxUiModelController():base(){ }
        public ManualTaxUiModelController(Fendezo.Klevas.Core.Controls.Factory factory, Fendezo.Muitine.Customs.BD.Goods.ManualTaxItem dataSource): base(factory, dataSource) { }

        #region Controls
        /// <summary>
        /// Each control is held in a Lazy, but InitializeControls reads every Value right after
        /// creating it, so all of them are built during initialization.
        /// </summary>
        private Lazy<IUiControl> sumButton;
        public IUiControl SumButton { get { return sumButton.Value; } }

        private Lazy<UiModelControl> infoTextBox;
        public UiModelControl InfoTextBox { get { return infoTextBox.Value; } }

        private Lazy<IUiControl> origBasisNumberBox;
        public IUiControl OrigBasisNumberBox { get { return origBasisNumberBox.Value; } }

        private Lazy<IUiControl> origRateNumberBox;
        public IUiControl OrigRateNumberBox { get { return origRateNumberBox.Value; } }

        private Lazy<IUiControl> origSumNumberBox;
        public IUiControl OrigSumNumberBox { get { return origSumNumberBox.Value; } }

        private Lazy<IUiControl> orig2BasisNumberBox;
        public IUiControl Orig2BasisNumberBox { get { return orig2BasisNumberBox.Value; } }

        private Lazy<IUiControl> orig2RateNumberBox;
        public IUiControl Orig2RateNumberBox { get { return orig2RateNumberBox.Value; } }

        private Lazy<IUiControl> orig2SumNumberBox;
        public IUiControl Orig2SumNumberBox { get { return orig2SumNumberBox.Value; } }

        private Lazy<IUiControl> selectedButton;
        public IUiControl SelectedButton { get { return selectedButton.Value; } }

        private Lazy<IUiControl> taxTypePicker;
        public IUiControl TaxTypePicker { get { return taxTypePicker.Value; } }

        private Lazy<IUiControl> basisNumberBox;
        public IUiControl BasisNumberBox { get { return basisNumberBox.Value; } }

        private Lazy<IUiControl> rateNumberBox;
        public IUiControl RateNumberBox { get { return rateNumberBox.Value; } }

        private Lazy<IUiControl> sumNumberBox;
        public IUiControl SumNumberBox { get { return sumNumberBox.Value; } }

        private Lazy<IUiControl> calculatedButton;
        public IUiControl CalculatedButton { get { return calculatedButton.Value; } }
        #endregion
        
        #region Override Controls
        /// <summary>
        /// A zero width or height is replaced by the control's own, so Size(60, 0) on a control 25
        /// high gives 60 x 25. Size is a struct, so the change does not reach the caller.
        /// </summary>
        public override IUiControl GetUiControl(Func<IUiControl> controlGetter, System.Drawing.Size size)
        {
            IUiControl c = controlGetter();
            if (size.Height == 0)
                size.Height = c.Height;
            if (size.Width == 0)
                size.Width = c.Width;
            c.Size = size;
            return c;
        }
        /// <summary>
        /// Whatever the caller passes, false and null are forwarded to the base, so enter events
        /// are never attached and no source getter is used.
        /// </summary>
        public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, System.Drawing.Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
        {
            return base.GetBindableControl(dataSource, fieldName, controlGetter, size, false, null);
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The sum button is enabled only for an excise tax whose AdditionalCode is a key in
            // Akcizai3List; otherwise it stays disabled.
            sumButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("Suma"), sumButtonsAction, new Size(60, 25)));
            akcizai3 a = null;
            // TryGetValue runs only for the excise type, so for any other type a stays null, and
            // the selected-button check below depends on that.
            if (dataSource.ManualTax == ManualTaxType.MokestisAkcizu && dataSource.Akcizai3List.TryGetValue(dataSource.AdditionalCode, out a))
                sumButton.Value.Enabled = true; else sumButton.Value.Enabled = false;
            infoTextBox = new Lazy<UiModelControl>(() => GetTextBox("InfoText", 472, false, true));
            infoTextBox.Value.UiDockStyle = UiDockStyle.DockFill;
            infoTextBox.Value.View.Enabled = false;
            
            
            // Each original-value box is read-only. The basis boxes show 3 decimal digits and the
            // rate boxes show 4.
            origBasisNumberBox = new Lazy<IUiControl>(() => { IUiBindableNumberTextBox origBasisNumberBox = (IUiBindableNumberTextBox)GetDocumentNumberTextBox(dataSource.OriginalTaxPagrindas); origBasisNumberBox.DecimalDigits = 3; return origBasisNumberBox; });
            origBasisNumberBox.Value.Enabled = false;
            origRateNumberBox = new Lazy<IUiControl>(() => {IUiBindableNumberTextBox orig2RateNumberBox = (IUiBindableNumberTextBox)GetDocumentNumberTextBox(dataSource.OriginalTaxNorma); orig2RateNumberBox.DecimalDigits = 4; return orig2RateNumberBox; });
            origRateNumberBox.Value.Enabled = false;
            origSumNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.OriginalTaxSum));
            origSumNumberBox.Value.Enabled = false;

            selectedButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("Pasirinkta"), selectedButtonsAction, new Size(70, 25)));
            selectedButton.Value.AutoSize = true;
            selectedButton.Value.UiDockStyle = UiDockStyle.DockFill;
            // When the sum button is usable, the selected button starts disabled and is enabled
            // only after the excise dialog reports a calculation. For all other items it is
            // enabled from the start.
            if (dataSource.ManualTax == ManualTaxType.MokestisAkcizu && a != null)
                selectedButton.Value.Enabled = false;

            orig2BasisNumberBox = new Lazy<IUiControl>(() => { IUiBindableNumberTextBox orig2BasisNumberBox = (IUiBindableNumberTextBox)GetDocumentNumberTextBox(dataSource.OriginalTaxPagrindas2); orig2BasisNumberBox.DecimalDigits = 3; return orig2BasisNumberBox; });
            orig2BasisNumberBox.Value.Enabled = false;
            orig2RateNumberBox = new Lazy<IUiControl>(() => { IUiBindableNumberTextBox orig2RateNumberBox = (IUiBindableNumberTextBox)GetDocumentNumberTextBox(dataSource.OriginalTaxNorma2); orig2RateNumberBox.DecimalDigits = 4; return orig2RateNumberBox; });
            orig2RateNumberBox.Value.Enabled = false;
            orig2SumNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.OriginalTaxSum2));
            orig2SumNumberBox.Value.Enabled = false;
            taxTypePicker = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.MTipas));
            taxTypePicker.Value.Enabled = false;
            taxTypePicker.Value.Width = 40;
            basisNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.MPagr));
            basisNumberBox.Value.Enabled = false;
            rateNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.MNorma));
            rateNumberBox.Value.Enabled = false;
            sumNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.MSuma));
            sumNumberBox.Value.Enabled = false;
            calculatedButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("Suskaiciuota"), calculatedButtonsAction, new Size(70, 25)));
            calculatedButton.Value.AutoSize = true;
            calculatedButton.Value.UiDockStyle = UiDockStyle.DockFill;
            // The calculated button starts disabled, and only selectedButtonsAction enables it, so
            // a result must be chosen before it can be confirmed.
            calculatedButton.Value.Enabled = false;
        }
        #endregion

        #region actions
        /// <summary>
        /// The dialog edits this same dataSource object, so its results are read back from the item
        /// once ShowDialog returns.
        /// </summary>
        private void sumButtonsAction()
        {
            UiSystem.ShowDialog(() =>
            {
                var f = new ExciseSumUiModelForm();
                f.Initialize(UiSystem.Instance.Factory, dataSource);
                f.InitialSize = new System.Drawing.Size(500, 500);
                return f.GetControl() as IUiForm;
            });
            // Rebinding the six original boxes makes them show the values the dialog wrote, and
            // enabling the selected button lets those values be taken over.
            if (dataSource.ExciseCalculated)
            {
                (origBasisNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxPagrindas");
                (origRateNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxNorma");
                (origSumNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxSum");
                (orig2BasisNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxPagrindas2");
                (orig2RateNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxNorma2");
                (orig2SumNumberBox.Value as IUiBindableControl).SetBinding(dataSource, "OriginalTaxSum2");
                selectedButton.Value.Enabled = true;
            }
        }
        /// <summary>
        /// Enables the calculated button first, then fills MPagr, MNorma and MSuma and refreshes
        /// the three bindings so the read-only boxes show the new values.
        /// </summary>
        private void selectedButtonsAction()
        {
            calculatedButton.Value.Enabled = true;

            // Combined case: with tartyp "AND", TotalAllSum above MinSum, OriginalTaxSum 12.5 and
            // OriginalTaxSum2 3.0, MSuma becomes 16, basis and rate become 0, and MPagrNo is set.
            // Lowercasing tartyp lets any letter case match.
            if(dataSource.Akcizas != null && dataSource.Akcizas.tartyp.ToLower().Equals("and") && dataSource.TotalAllSum > dataSource.MinSum)
            {
                dataSource.MPagr.Value = 0m;
                dataSource.MNorma.Value = 0m;
                dataSource.MSuma.Value = Math.Round(dataSource.OriginalTaxSum.Value + dataSource.OriginalTaxSum2.Value, 0, MidpointRounding.AwayFromZero);
                dataSource.MPagrNo.Value = true;
            }
            else
            {
                // Otherwise only the first original set is taken. AwayFromZero rounds 12.5 to 13,
                // where the default banker's rounding would give 12.
                dataSource.MPagr.Value = dataSource.OriginalTaxPagrindas.Value;
                dataSource.MNorma.Value = dataSource.OriginalTaxNorma.Value;
                dataSource.MSuma.Value = Math.Round(dataSource.OriginalTaxSum.Value, 0, MidpointRounding.AwayFromZero);
            }
            (basisNumberBox.Value as IUiBindableControl).UpdateBinding();
            (rateNumberBox.Value as IUiBindableControl).UpdateBinding();
            (sumNumberBox.Value as IUiBindableControl).UpdateBinding();
        }
        private void calculatedButtonsAction()
        {
            PerformTaxCalculatedEvent();
        }
        #endregion

        #region events
        public event EventHandler TaxCalculatedEvent;

        /// <summary>
        /// With no subscriber, the null check makes raising a no-op. The event carries this
        /// controller as sender with empty EventArgs.
        /// </summary>
        private void PerformTaxCalculatedEvent()
        {
            if (TaxCalculatedEvent != null)
            {
                TaxCalculatedEvent(this, new EventArgs());
            }
        }
        #endregion
    }
}
