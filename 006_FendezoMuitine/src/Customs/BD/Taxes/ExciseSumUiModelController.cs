/*
 * Builds and wires an excise-tax form for a ManualTaxItem. Lazily created labels and number boxes
 * are bound to the item's fields in four groups (C 11–14, S 21–23, V 31–33 and K 41–45), and each
 * group has read-only result boxes. InitializeControls must run before any control property is
 * read, because it assigns the Lazy fields; it loads the item's defaults first and creates several
 * controls at once. Editing an input refreshes the result boxes of its group and the totals label,
 * which also warns when the total is under the item's minimum. The button copies the chosen
 * groups' norm, base and sum into the item's Original fields and raises TaxCalculatedEvent.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using System;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    /// <summary>
    /// Every Lazy field stays null until InitializeControls assigns it, so reading any public
    /// control property before that throws NullReferenceException.
    /// </summary>
    public class ExciseSumUiModelController : MuitineDocumentUiModelController<ManualTaxItem>
    {
        /// <summary>
        /// Each Lazy holds a factory delegate; the control is built on the first read of Value
        /// through the matching property, and the same instance is returned after that.
        /// </summary>
        private Lazy<UiModelControl>     infoTextBox = null;
        private Lazy<IUiControl>         generalInfoLabelControl = null;

        /// <summary>
        /// Group C: edits to boxes 11, 12 or 13 refresh the read-only sum box 14 and the totals
        /// label.
        /// </summary>
        private Lazy<IUiControl> question11LabelControl = null;
        private Lazy<IUiControl> question11NumberBox = null;
        private Lazy<IUiControl> norma12LabelControl = null;
        private Lazy<IUiControl> norma12NumberBox = null;
        private Lazy<IUiControl> question13LabelControl = null;
        private Lazy<IUiControl> question13NumberBox = null;
        private Lazy<IUiControl> sum14LabelControl = null;
        private Lazy<IUiControl> sum14NumberBox = null;

        /// <summary>
        /// Group S: edits to boxes 21 or 22 refresh the read-only sum box 23.
        /// </summary>
        private Lazy<IUiControl> norma21LabelControl = null;
        private Lazy<IUiControl> norma21NumberBox = null;
        private Lazy<IUiControl> question22LabelControl = null;
        private Lazy<IUiControl> question22NumberBox = null;
        private Lazy<IUiControl> sum23LabelControl = null;
        private Lazy<IUiControl> sum23NumberBox = null;

        /// <summary>
        /// Group V: edits to boxes 31 or 32 refresh the read-only sum box 33.
        /// </summary>
        private Lazy<IUiControl> norma31LabelControl = null;
        private Lazy<IUiControl> norma31NumberBox = null;
        private Lazy<IUiControl> question32LabelControl = null;
        private Lazy<IUiControl> question32NumberBox = null;
        private Lazy<IUiControl> sum33LabelControl = null;
        private Lazy<IUiControl> sum33NumberBox = null;

        /// <summary>
        /// Group K: edits to boxes 41, 42 or 44 refresh both read-only boxes 43 and 45.
        /// </summary>
        private Lazy<IUiControl> question41LabelControl = null;
        private Lazy<IUiControl> kiekis41NumberBox = null;
        private Lazy<IUiControl> question42LabelControl = null;
        private Lazy<IUiControl> pagrindas42NumberBox = null;
        private Lazy<IUiControl> question43LabelControl = null;
        private Lazy<IUiControl> maxSum43NumberBox = null;
        private Lazy<IUiControl> norma44LabelControl = null;
        private Lazy<IUiControl> maxNorma44NumberBox = null;
        private Lazy<IUiControl> sum45LabelControl = null;
        private Lazy<IUiControl> taxSum45NumberBox = null;
       
        private Lazy<IUiControl> totalsLabelControl = null;
        private Lazy<IUiControl> calculatedButton = null;

        public ExciseSumUiModelController() : base()
        {
        }

        /// <summary>
        /// The factory and the item go to the base; no controls exist until InitializeControls
        /// runs.
        /// </summary>
        public ExciseSumUiModelController(Factory factory, ManualTaxItem dataSource) : base(factory, dataSource)
        {
        }

        /// <summary>
        /// Each getter forces its Lazy, so the first read creates the control and runs its setup
        /// code, including any event hookup.
        /// </summary>
        public UiModelControl InfoTextBox { get { return infoTextBox.Value; } }
        public IUiControl GeneralInfoLabelControl { get { return generalInfoLabelControl.Value; } }

        public IUiControl Question11LabelControl { get { return question11LabelControl.Value; } }
        public IUiControl Question11NumberBox { get { return question11NumberBox.Value; } }
        public IUiControl Norma12LabelControl { get { return norma12LabelControl.Value; } }
        public IUiControl Norma12NumberBox { get { return norma12NumberBox.Value; } }
        public IUiControl Question13LabelControl { get { return question13LabelControl.Value; } }
        public IUiControl Question13NumberBox { get { return question13NumberBox.Value; } }
        public IUiControl Sum14LabelControl { get { return sum14LabelControl.Value; } }
        public IUiControl Sum14NumberBox { get { return sum14NumberBox.Value; } }

        public IUiControl Norma21LabelControl { get { return norma21LabelControl.Value; } }
        public IUiControl Norma21NumberBox { get { return norma21NumberBox.Value; } }
        public IUiControl Question22LabelControl { get { return question22LabelControl.Value; } }
        public IUiControl Question22NumberBox { get { return question22NumberBox.Value; } }
        public IUiControl Sum23LabelControl { get { return sum23LabelControl.Value; } }
        public IUiControl Sum23NumberBox { get { return sum23NumberBox.Value; } }

        public IUiControl Norma31LabelControl { get { return norma31LabelControl.Value; } }
        public IUiControl Norma31NumberBox { get { return norma31NumberBox.Value; } }
        public IUiControl Question32LabelControl { get { return question32LabelControl.Value; } }
        public IUiControl Question32NumberBox { get { return question32NumberBox.Value; } }
        public IUiControl Sum33LabelControl { get { return sum33LabelControl.Value; } }
        public IUiControl Sum33NumberBox { get { return sum33NumberBox.Value; } }

        public IUiControl Question41LabelControl { get { return question41LabelControl.Value; } }
        public IUiControl Kiekis41NumberBox { get { return kiekis41NumberBox.Value; } }
        public IUiControl Question42LabelControl { get { return question42LabelControl.Value; } }
        public IUiControl Pagrindas42NumberBox { get { return pagrindas42NumberBox.Value; } }
        public IUiControl Question43LabelControl { get { return question43LabelControl.Value; } }
        public IUiControl MaxSum43NumberBox { get { return maxSum43NumberBox.Value; } }
        public IUiControl Norma44LabelControl { get { return norma44LabelControl.Value; } }
        public IUiControl MaxNorma44NumberBox { get { return maxNorma44NumberBox.Value; } }
        public IUiControl Sum45LabelControl { get { return sum45LabelControl.Value; } }
        public IUiControl TaxSum45NumberBox { get { return taxSum45NumberBox.Value; } }
   
        public IUiControl TotalsLabelControl { get { return totalsLabelControl.Value; } }
        public IUiControl CalculatedButton { get { return calculatedButton.Value; } }

        /// <summary>
        /// A zero in either dimension keeps the control's own value for that dimension. For
        /// example, Size(200, 0) on a control 23 pixels high gives 200×23. Size is a struct, so
        /// changing the parameter does not affect the caller.
        /// </summary>
        public override IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
        {
            var control = controlGetter();
            if (
              size.Height == 0)
                size.Height = control.Height;
            if (
              size.Width == 0)
                size.Width = control.Width;
            control.Size = size;
            return control;
        }

        /// <summary>
        /// Always passes false for attachEnterEvents, whatever the caller asks for, and does not
        /// pass sourceGetter on to the base.
        /// </summary>
        public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
        {
            return base.GetBindableControl(dataSource, fieldName, controlGetter, size, false);
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Defaults are loaded before any control is built, so the boxes and labels forced into
            // existence below read the loaded values and Akcizas texts.
            dataSource.LoadAkcizasDefaults();
        
            infoTextBox = new Lazy<UiModelControl>(() =>
            {                
                return GetEditBox("InfoText", 600, 40, false);
            });
            // Reading the property creates the edit box now; docking it to the top and disabling
            // its view make it display-only.
            InfoTextBox.UiDockStyle = UiDockStyle.Top;
            InfoTextBox.View.Enabled = false;
            generalInfoLabelControl = new Lazy<IUiControl>(() =>
            {
                var control = Factory.UserInterface.TextBoxes.MultilineLabel;

                decimal akmSum = dataSource.SourceList.Sum(it => it.ManualTax == ManualTaxType.AkcizasSumosNustatymas && it.EilNr < dataSource.EilNr ? it.MSuma.Value : 0);

                // Shows the good's D38 value in kg and D46 value in Eur on two lines; the leading
                // escape sequences go to the multiline label unchanged.
                control.Text = $"\\c\\b38.Neto {dataSource.Good.D38.Value} kg\n" +
                               $"\\c\\b46.Stat.vertė {dataSource.Good.D46.Value} Eur";

                control.Size = new Size(600, 100);
                return control;
            });

            question11LabelControl = new Lazy<IUiControl>(() =>
            {                
                // Question labels come from the item's Akcizas text fields, with trailing
                // whitespace trimmed and a colon added.
                return GetLabelControl(dataSource.Akcizas.klaus_cn.TrimEnd() + ":");
            });

            question11NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.C11Norma2) as IUiBindableNumberTextBox;
                // The cast to IUiBindableNumberTextBox gives access to DecimalDigits; the norm
                // boxes in every group use 4 decimal places.
                control.DecimalDigits = 4;
                // UpdateBinding makes sum box 14 re-read C14Suma from the item, so the displayed
                // sum follows the edit, and the totals text is rebuilt.
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum14NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });
              
            norma12LabelControl = new Lazy<IUiControl>(() =>
            {
                // The localized "NormFor1" text is formatted with this group's unit text vnt_c.
                return GetLabelControl(Klevas.Lang.GetString("NormFor1", dataSource.Akcizas.vnt_c.TrimEnd()) + ":");
            });

            norma12NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.C12Norma) as IUiBindableNumberTextBox;
                control.DecimalDigits = 4;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum14NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            question13LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(dataSource.Akcizas.klaus_c.TrimEnd() + ":");
            });

            question13NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.C13Pagrindas) as IUiBindableNumberTextBox;
                // The C base is entered with 3 decimal places, unlike the 5 used for the S and V
                // bases.
                control.DecimalDigits = 3;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum14NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            sum14LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("SumOfTax") + ":");
            });

            sum14NumberBox = new Lazy<IUiControl>(() =>
            {                
                return GetDocumentNumberTextBox(dataSource.C14Suma);
            });
            // Forcing Value here creates the box now so that it can be made read-only; its number
            // always comes from the item through the binding refresh.
            sum14NumberBox.Value.IsEditMode = false;
        

            norma21LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("NormFor1", dataSource.Akcizas.vnt_s.TrimEnd()) + ":");
            });

            norma21NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.S21Norma) as IUiBindableNumberTextBox;
                control.DecimalDigits = 4;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum23NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });
            
            question22LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(dataSource.Akcizas.klaus_s.TrimEnd() + ":");
            });

            question22NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.S22Pagrindas) as IUiBindableNumberTextBox;
                // The S base uses 5 decimal places.
                control.DecimalDigits = 5;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum23NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });
        
            sum23LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("SumOfTax") + ":");
            });

            sum23NumberBox = new Lazy<IUiControl>(() =>
            {                
                return GetDocumentNumberTextBox(dataSource.S23Suma);
            });
            // Read-only for the same reason as sum box 14.
            sum23NumberBox.Value.IsEditMode = false;
       
            norma31LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("Norma") + ":");
            });

            norma31NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.V31Norma) as IUiBindableNumberTextBox;
                control.DecimalDigits = 4;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum33NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            question32LabelControl = new Lazy<IUiControl>(() =>
            {               
                return GetLabelControl(dataSource.Akcizas.klaus_v.TrimEnd() + ":");
            });

            question32NumberBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentNumberTextBox(dataSource.V32Pagrindas) as IUiBindableNumberTextBox;
                // The V base uses 5 decimal places.
                control.DecimalDigits = 5;
                control.ValueChangedEvent += (sender) =>
                {
                    (Sum33NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });          

            sum33LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("SumOfTax") + ":");
            });

            sum33NumberBox = new Lazy<IUiControl>(() =>
            {                
                return GetDocumentNumberTextBox(dataSource.V33Suma);
            });
            // Read-only for the same reason as sum box 14.
            sum33NumberBox.Value.IsEditMode = false;

            question41LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(dataSource.Akcizas.klaus_kv.TrimEnd() + ":");
            });

            // Validation on K41MaxKiekis is switched off before its box is bound to it.
            dataSource.K41MaxKiekis.IsValidationMode = false;
            kiekis41NumberBox = new Lazy<IUiControl>(() =>
            {

                var control = GetDocumentNumberTextBox(dataSource.K41MaxKiekis) as IUiBindableNumberTextBox;
                control.DecimalDigits = 4;
                // A change here refreshes both K result boxes, 43 and 45, before the totals text
                // is rebuilt.
                control.ValueChangedEvent += (sender) => {
                    (MaxSum43NumberBox as IUiBindableControl).UpdateBinding();
                    (TaxSum45NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            question42LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(dataSource.Akcizas.klaus_kn.TrimEnd() + ":");
            });

            pagrindas42NumberBox = new Lazy<IUiControl>(() =>
            {                
                // Not cast to a number box, so this box keeps whatever decimal setting
                // GetDocumentNumberTextBox gives it.
                var control = GetDocumentNumberTextBox(dataSource.K42MaxPagrindas);
                control.ValueChangedEvent += (sender) => { (MaxSum43NumberBox as IUiBindableControl).UpdateBinding();
                    (TaxSum45NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            question43LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(dataSource.Akcizas.klaus_k.TrimEnd() + ":");
            });

            maxSum43NumberBox = new Lazy<IUiControl>(() =>
            {                
                return GetDocumentNumberTextBox(dataSource.K43MaxSuma);
            });
            // Both K result boxes are created now and made read-only.
            maxSum43NumberBox.Value.IsEditMode = false;

            norma44LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("Norma") + ":");
            });

            maxNorma44NumberBox = new Lazy<IUiControl>(() =>
            {                
                var control = GetDocumentNumberTextBox(dataSource.K44MaxNorma) as IUiBindableNumberTextBox;
                control.DecimalDigits = 4;
                control.ValueChangedEvent += (sender) => {
                    (MaxSum43NumberBox as IUiBindableControl).UpdateBinding();
                    (TaxSum45NumberBox as IUiBindableControl).UpdateBinding();
                    UpdateTotalsLabel();
                };
                return control;
            });

            sum45LabelControl = new Lazy<IUiControl>(() =>
            {                
                return GetLabelControl(Klevas.Lang.GetString("SumOfTax") + ":");
            });

            taxSum45NumberBox = new Lazy<IUiControl>(() =>
            {                
                return GetDocumentNumberTextBox(dataSource.K45TaxSum);
            });
            taxSum45NumberBox.Value.IsEditMode = false;
           
            totalsLabelControl = new Lazy<IUiControl>(() =>
            {
                // This first text is replaced at once by the UpdateTotalsLabel call below, which
                // also adds the minimum warning.
                return GetLabelControl(Klevas.Lang.GetString("TotalTaxSumAndNumber", dataSource.TotalAllSum.ToString("##########.00")));
            });
            // The guard in UpdateTotalsLabel passes now that the field is assigned; reading
            // TotalsLabelControl creates the label and sets its full text.
            UpdateTotalsLabel();

            // A new bold Font is derived from the label's current font, which needs the label to
            // exist; the line above ensures it does.
            TotalsLabelControl.Font = new Font(TotalsLabelControl.Font, FontStyle.Bold);
         
            calculatedButton = new Lazy<IUiControl>(() =>
            {
                // The 70×25 size is only a starting value, since AutoSize is turned on right after
                // creation and the button is docked to the right.
                return GetButton(Klevas.Lang.GetString("Pasirinkta"), calculatedButtonsAction, new Size(70, 25));
            });
            calculatedButton.Value.AutoSize = true; 
            calculatedButton.Value.UiDockStyle = UiDockStyle.Right;
          
        }

        /// <summary>
        /// Called from every input's change handler and once during initialization to rebuild the
        /// totals text from the item.
        /// </summary>
        private void UpdateTotalsLabel()
        {
            // Handlers can run before the totals Lazy is assigned; without this guard, reading
            // TotalsLabelControl would throw.
            if (totalsLabelControl == null)
                return;
            string text = "";
            // Example: with TotalAllSum 12.40 and MinSum 20, the minimal-sum text for "20.00"
            // comes first and the total text follows it.
            if (dataSource.TotalAllSum < dataSource.MinSum)            
                text = Klevas.Lang.GetString("MinimalTaxSumAndNumber", dataSource.MinSum.ToString("##########.00"));
            // With the "##########.00" format, 1234.5 becomes "1234.50" and 0.5 becomes ".50",
            // because # digits drop leading zeros.
            text += Klevas.Lang.GetString("TotalTaxSumAndNumber", dataSource.TotalAllSum.ToString("##########.00"));
            TotalsLabelControl.Text=text;
        }

        /// <summary>
        /// The products flag chooses the slot for each active group (norma_x &gt; 0). It is false
        /// at first, so the first active group fills the primary Original fields. After each active
        /// group, the flag is set to whether tartyp equals "and", ignoring case. With "and", later
        /// active groups write the secondary ...2 fields, and the last one wins. Otherwise later
        /// groups overwrite the primary fields. Example: K and C active with tartyp "AND": K goes
        /// to primary and C to secondary.
        /// </summary>
        private void calculatedButtonsAction()
        {
            bool products = false;
            // Marked as calculated even when no group is active; in that case the Original fields
            // keep their values and the event still fires.
            dataSource.ExciseCalculated = true;
            // Group K normally records norm 44, quantity 41 and tax sum 45.
            if (dataSource.Akcizas.norma_k > 0)
            {               
                dataSource.OriginalTaxNorma.Value = dataSource.K44MaxNorma.Value;
                dataSource.OriginalTaxPagrindas.Value = dataSource.K41MaxKiekis.Value;
                dataSource.OriginalTaxSum.Value = dataSource.K45TaxSum.Value;
                products = dataSource.Akcizas.tartyp.ToLower().Equals("and");
                // When the total is under the minimum, the primary fields get the minimal norm,
                // base 42 and MinSum. The event fires and the method returns, so groups C, S and V
                // are skipped.
                if (dataSource.MinSum > dataSource.TotalAllSum)                
                {
                    products = false;
                    dataSource.OriginalTaxNorma.Value = dataSource.Akcizas.norma_min;
                    dataSource.OriginalTaxPagrindas.Value = dataSource.K42MaxPagrindas.Value;
                    dataSource.OriginalTaxSum.Value = dataSource.MinSum;
                    PerformTaxCalculatedEvent();
                    return;                  
                }
            }

            if (dataSource.Akcizas.norma_c > 0)
            {
                if (products)
                {
                    dataSource.OriginalTaxNorma2.Value = dataSource.C12Norma.Value;
                    // The recorded C base is the product of boxes 13 and 11; for example, 10 × 0.5
                    // = 5.
                    dataSource.OriginalTaxPagrindas2.Value = dataSource.C13Pagrindas.Value * dataSource.C11Norma2.Value;
                    dataSource.OriginalTaxSum2.Value = dataSource.C14Suma.Value;
                }
                else
                {
                    dataSource.OriginalTaxNorma.Value = dataSource.C12Norma.Value;
                    dataSource.OriginalTaxPagrindas.Value = dataSource.C13Pagrindas.Value * dataSource.C11Norma2.Value;
                    dataSource.OriginalTaxSum.Value = dataSource.C14Suma.Value;
                }
              // Set after the writes so that only later groups see it.
              products = dataSource.Akcizas.tartyp.ToLower().Equals("and");
            }

            // Same pattern as group C, but the base is copied directly from box 22.
            if (dataSource.Akcizas.norma_s > 0)
            {
                if (products)
                {
                    dataSource.OriginalTaxNorma2.Value = dataSource.S21Norma.Value;
                    dataSource.OriginalTaxPagrindas2.Value = dataSource.S22Pagrindas.Value;
                    dataSource.OriginalTaxSum2.Value = dataSource.S23Suma.Value;
                }
                else
                {
                    dataSource.OriginalTaxNorma.Value = dataSource.S21Norma.Value;
                    dataSource.OriginalTaxPagrindas.Value = dataSource.S22Pagrindas.Value;
                    dataSource.OriginalTaxSum.Value = dataSource.S23Suma.Value;
                }              
                products = dataSource.Akcizas.tartyp.ToLower().Equals("and");
            }

            // Same pattern for group V, with the base copied from box 32.
            if (dataSource.Akcizas.norma_v > 0)
            {
                if (products)
                {
                    dataSource.OriginalTaxNorma2.Value = dataSource.V31Norma.Value;
                    dataSource.OriginalTaxPagrindas2.Value = dataSource.V32Pagrindas.Value;
                    dataSource.OriginalTaxSum2.Value = dataSource.V33Suma.Value;
                }
                else
                {
                    dataSource.OriginalTaxNorma.Value = dataSource.V31Norma.Value;
                    dataSource.OriginalTaxPagrindas.Value = dataSource.V32Pagrindas.Value;
                    dataSource.OriginalTaxSum.Value = dataSource.V33Suma.Value;
                }
                products = dataSource.Akcizas.tartyp.ToLower().Equals("and");
            }
            // Raised once at the end of the normal path; the early return for the minimum raises
            // it itself.
            PerformTaxCalculatedEvent();
        }        

        /// <summary>
        /// Raised after the Original fields have been written, in both the minimum and the normal
        /// path.
        /// </summary>
        public event EventHandler TaxCalculatedEvent;

        private void PerformTaxCalculatedEvent()
        {
            // With no subscribers, the null-conditional call does nothing; subscribers receive an
            // empty EventArgs.
            TaxCalculatedEvent?.Invoke(this, new EventArgs());
        }       
    }
}
