/*
 * Builds and serves the bound screen controls for an EUR1 document and keeps a few of them in step
 * with the document's data. Each control sits in a Lazy field whose factory is assigned in
 * InitializeControls, so nothing is created until a property is read. Every factory binds its
 * control to a field of the shared dataSource, captured once as a local. Reading any property
 * before InitializeControls has run dereferences a null field and throws. UpdateScreenElements
 * refreshes both company blocks and sets the enabled state of the E11 fields from the E11POZ flag,
 * which the E11 button's handler also uses to switch editing.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.EUR1;


namespace Fendezo.Muitine.Customs.Eur1
{
    /// <summary>
    /// Extends the shared customs document controller, which supplies dataSource, the
    /// GetDocument…Box factory helpers and the base InitializeControls and UpdateScreenElements
    /// steps.
    /// </summary>
    public class Eur1DocumentUiModelController : Core.Document.MuitineDocumentUiModelController<Eur1Document>
    {
        /// <summary>
        /// Every field below holds a deferred factory rather than a control, so a control is built
        /// on the first read of its matching property and the same instance is returned afterwards.
        /// </summary>
        private Lazy<IUiControl> eurNrTextBox;
        /// <summary>
        /// Holds a whole block of company inputs bound to Header.E01 rather than a single control,
        /// with its own UpdateScreenElements.
        /// </summary>
        private Lazy<CompanyInputControls<Eur1Document>> e01Controls;
        private Lazy<IUiControl> e01STextBox;
        private Lazy<IUiControl> e02STextBox;
        private Lazy<IUiControl> e02S0TextBox;
        private Lazy<CompanyInputControls<Eur1Document>> e03Controls;
        private Lazy<IUiControl> e03STextBox;
        private Lazy<IUiControl> e04STextBox;
        private Lazy<IUiControl> e05STextBox;
        private Lazy<IUiControl> e06T1TextBox;
        private Lazy<IUiControl> e06T2TextBox;
        private Lazy<IUiControl> e06T3TextBox;
        private Lazy<IUiControl> e06T4TextBox;
        private Lazy<IUiControl> e06T5TextBox;
        private Lazy<IUiControl> e06T6TextBox;
        private Lazy<IUiControl> e07P1TextBox;
        private Lazy<IUiControl> e07P2TextBox;
        private Lazy<IUiControl> e07P3TextBox;
        private Lazy<IUiControl> e07P4TextBox;
        private Lazy<IUiControl> e07P5TextBox;
        private Lazy<IUiControl> e07P6TextBox;
        private Lazy<IUiControl> e11PozButton;
        private Lazy<IUiControl> e11FTextBox;
        private Lazy<IUiControl> e11NTextBox;
        private Lazy<IUiControl> e11MTextBox;
        private Lazy<IUiControl> e11DTextBox;
        private Lazy<IUiControl> e11PTextBox;
        private Lazy<IUiControl> e12VTextBox;
        private Lazy<IUiControl> e12DTextBox;
        private Lazy<IUiControl> e12PTextBox;
        private Lazy<IUiControl> e12P2TextBox;
        private Lazy<IUiControl> isdreik1TextBox;
        private Lazy<IUiControl> isdreik2TextBox;
        private Lazy<IUiControl> psalyg1TextBox;
        private Lazy<IUiControl> psalyg2TextBox;
        private Lazy<IUiControl> psalyg3TextBox;
        private Lazy<IUiControl> psalyg4TextBox;
        private Lazy<IUiControl> psalyg5TextBox;
        private Lazy<IUiControl> psalyg6TextBox;
        private Lazy<IUiControl> psalyg7TextBox;
        private Lazy<IUiControl> pdokum1TextBox;
        private Lazy<IUiControl> pdokum2TextBox;
        private Lazy<IUiControl> pdokum3TextBox;
        private Lazy<IUiControl> pdokum4TextBox;
        private Lazy<IUiControl> pdokum5TextBox;
        private Lazy<IUiControl> pdokum6TextBox;
        private Lazy<IUiControl> pdokum7TextBox;
        private Lazy<IUiControl> pdokum8TextBox;
        private Lazy<IUiControl> pvietaTextBox;
        private Lazy<IUiControl> pdataTextBox;
        private Lazy<IUiControl> pparasTextBox;

        /// <summary>
        /// Sets no state of its own: unlike the two-argument constructor it does not switch the
        /// data source into validation mode.
        /// </summary>
        public Eur1DocumentUiModelController() { }

        #region Controls

        //Antraste
        public IUiControl EurNrTextBox => eurNrTextBox.Value;
        //Eksportuokas
        public CompanyInputControls<Eur1Document> E01Controls => e01Controls.Value;
        /// <summary>
        /// Like every property in this region, the first read runs the factory set in
        /// InitializeControls and builds the control; later reads reuse it.
        /// </summary>
        public IUiControl E01STextBox => e01STextBox.Value;
        public IUiControl E02STextBox => e02STextBox.Value;
        /// <summary>
        /// Reading this, as UpdateScreenElements does, is enough to create the E03 company block if
        /// the screen has not asked for it yet.
        /// </summary>
        public CompanyInputControls<Eur1Document> E03Controls => e03Controls.Value;
        public IUiControl E03STextBox => e03STextBox.Value;
        public IUiControl E02S0TextBox => e02S0TextBox.Value;
        public IUiControl E04STextBox => e04STextBox.Value;
        public IUiControl E05STextBox => e05STextBox.Value;
        public IUiControl E06T1TextBox => e06T1TextBox.Value;
        public IUiControl E06T2TextBox => e06T2TextBox.Value;
        public IUiControl E06T3TextBox => e06T3TextBox.Value;
        public IUiControl E06T4TextBox => e06T4TextBox.Value;
        public IUiControl E06T5TextBox => e06T5TextBox.Value;
        public IUiControl E06T6TextBox => e06T6TextBox.Value;
        public IUiControl E07P1TextBox => e07P1TextBox.Value;
        public IUiControl E07P2TextBox => e07P2TextBox.Value;
        public IUiControl E07P3TextBox => e07P3TextBox.Value;
        public IUiControl E07P4TextBox => e07P4TextBox.Value;
        public IUiControl E07P5TextBox => e07P5TextBox.Value;
        public IUiControl E07P6TextBox => e07P6TextBox.Value;
        /// <summary>
        /// The first read builds the checkbox button and subscribes the handler that switches the
        /// five E11 boxes between edit and read-only.
        /// </summary>
        public IUiControl E11PozButton => e11PozButton.Value;
        public IUiControl E11FTextBox => e11FTextBox.Value;
        public IUiControl E11NTextBox => e11NTextBox.Value;
        public IUiControl E11MTextBox => e11MTextBox.Value;
        public IUiControl E11DTextBox => e11DTextBox.Value;
        public IUiControl E11PTextBox => e11PTextBox.Value;
        //Deklaracija
        public IUiControl E12VTextBox => e12VTextBox.Value;
        public IUiControl E12DTextBox => e12DTextBox.Value;
        public IUiControl E12PTextBox => e12PTextBox.Value;
        public IUiControl E12P2TextBox => e12P2TextBox.Value;
        public IUiControl Isdreik1TextBox => isdreik1TextBox.Value;
        public IUiControl Isdreik2TextBox => isdreik2TextBox.Value;
        public IUiControl Psalyg1TextBox => psalyg1TextBox.Value;
        public IUiControl Psalyg2TextBox => psalyg2TextBox.Value;
        public IUiControl Psalyg3TextBox => psalyg3TextBox.Value;
        public IUiControl Psalyg4TextBox => psalyg4TextBox.Value;
        public IUiControl Psalyg5TextBox => psalyg5TextBox.Value;
        public IUiControl Psalyg6TextBox => psalyg6TextBox.Value;
        public IUiControl Psalyg7TextBox => psalyg7TextBox.Value;
        public IUiControl Pdokum1TextBox => pdokum1TextBox.Value;
        public IUiControl Pdokum2TextBox => pdokum2TextBox.Value;
        public IUiControl Pdokum3TextBox => pdokum3TextBox.Value;
        public IUiControl Pdokum4TextBox => pdokum4TextBox.Value;
        public IUiControl Pdokum5TextBox => pdokum5TextBox.Value;
        public IUiControl Pdokum6TextBox => pdokum6TextBox.Value;
        public IUiControl Pdokum7TextBox => pdokum7TextBox.Value;
        public IUiControl Pdokum8TextBox => pdokum8TextBox.Value;
        public IUiControl PvietaTextBox => pvietaTextBox.Value;
        public IUiControl PdataTextBox => pdataTextBox.Value;
        public IUiControl PparasTextBox => pparasTextBox.Value;
        #endregion

        /// <summary>
        /// The base constructor must leave dataSource non-null, because validation mode is switched
        /// on right after it returns.
        /// </summary>
        public Eur1DocumentUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
            dataSource.IsValidationMode = true;
        }

        /// <summary>
        /// Calls the base first so the inherited controls exist, then only assigns factories; no
        /// control of this class is created here. Because the closures capture the local eur, they
        /// keep using the data source present at this call even if dataSource is later replaced.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            var eur = dataSource;
            //Antraste
            eurNrTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(eur.Header.Eur1_nr,
                                                                         10, 174));

            //Eksportuokas
            e01STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E01.E01S));
            e02STextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(eur.Header.E02S));
            // Bound to the home page parameters rather than the header, through the view text box
            // helper with extra arguments.
            e02S0TextBox = new Lazy<IUiControl>(() => GetDocumentViewTextBox(eur.Eur1HomePageParameters.Eur02S0,
                                                                                           0, 100, true));
            // The company block receives the E01 header section and this controller, so its
            // controls are built through this controller's helpers and data.
            e01Controls = new Lazy<CompanyInputControls<Eur1Document>>(() =>
            {
                CompanyInputControls<Eur1Document> C = new CompanyInputControls<Eur1Document>(eur.Header.E01, this);
                return C;
            });

            // Same construction as the E01 block but bound to the E03 header section.
            e03Controls = new Lazy<CompanyInputControls<Eur1Document>>(() =>
            {
                CompanyInputControls<Eur1Document> E3 = new CompanyInputControls<Eur1Document>(eur.Header.E03, this);
                return E3;
            });
            e03STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E03.E03S));

            e04STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E04S));

            e05STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E05S));

            e06T1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T1));
            e06T2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T2));
            e06T3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T3));
            e06T4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T4));
            e06T5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T5));
            e06T6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E06.E06T6));

            // The first five E07 boxes form a chain: when a box's bound value changes to a
            // non-empty string, focus jumps to the next box. For example, entering "A" in P1 makes
            // the value "A", the check passes, and P2 is focused; clearing P1 to "" leaves focus
            // where it is.
            e07P1TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P1);
                // Reading e07P2TextBox.Value here builds the next box if it does not exist yet, so
                // moving focus never finds it missing.
                C.ValueChangedEvent += delegate(object sender){if (eur.Header.E07.E07P1.Value != "") e07P2TextBox.Value.Focus();};
                return C;
            });
            e07P2TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P2);
                C.ValueChangedEvent += delegate(object sender){if (eur.Header.E07.E07P2.Value != "") e07P3TextBox.Value.Focus();};
                return C;
            });
            e07P3TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P3);
                C.ValueChangedEvent += delegate(object sender){if (eur.Header.E07.E07P3.Value != "") e07P4TextBox.Value.Focus();};
                return C;
            });
            e07P4TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P4);
                C.ValueChangedEvent += delegate(object sender){if (eur.Header.E07.E07P4.Value != "") e07P5TextBox.Value.Focus();};
                return C;
            });
            e07P5TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P5);
                C.ValueChangedEvent += delegate(object sender){if (eur.Header.E07.E07P5.Value != "") e07P6TextBox.Value.Focus();};
                return C;
            });
            // Last box of the chain, so it has no handler and focus stays there.
            e07P6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E07.E07P6));

            // Checkbox-style button bound to the E11POZ flag with a localized caption and a bold
            // 7-point font.
            e11PozButton = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl C = GetDocumentButtonCheckBox(eur.Header.E11.E11POZ, 6, 122);
                C.Caption = Lang.GetString("11MuitinesZymos");
                C.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 7, System.Drawing.FontStyle.Bold);
                // Runs on every change of the flag: first sets edit mode on all five E11 boxes to
                // match it, then wipes their values when the flag goes off.
                C.ValueChangedEvent += delegate(object sender)
                    {
                        // Uses the public properties, so any E11 box not yet shown is created here
                        // before its edit mode is set.
                        E11FTextBox.IsEditMode = eur.Header.E11.E11POZ;
                        E11NTextBox.IsEditMode = eur.Header.E11.E11POZ;
                        E11MTextBox.IsEditMode = eur.Header.E11.E11POZ;
                        E11DTextBox.IsEditMode = eur.Header.E11.E11POZ;
                        E11PTextBox.IsEditMode = eur.Header.E11.E11POZ;
                        // Only the unchecked case clears data; checking the box again restores
                        // editing but not the old values.
                        if (!eur.Header.E11.E11POZ)
                        {
                            eur.Header.E11.E11F.Value = "";
                            eur.Header.E11.E11N.Value = "";
                            eur.Header.E11.E11M.Value = "";
                            // The date field takes DateTime.MinValue as its cleared value, since
                            // it cannot hold an empty string.
                            eur.Header.E11.E11D.Value = DateTime.MinValue;
                            eur.Header.E11.E11P.Value = "";
                        }
                    };
                return C;
            });

            e11FTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E11.E11F));
            e11NTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E11.E11N));
            e11MTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E11.E11M));
            // A date box instead of a text box, matching the DateTime value the E11 handler
            // resets.
            e11DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(eur.Header.E11.E11D));
            e11PTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E11.E11P));

            //Deklaracija
            e12VTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E12.E12V));
            // Date box for the declaration date; the neighbouring E12 fields are display-length
            // text boxes.
            e12DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(eur.Header.E12.E12D));
            e12PTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E12.E12P));
            e12P2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.E12.E12P2));

            // The remaining header fields each map one-to-one to a display-length text box, with
            // no handlers or extra arguments.
            isdreik1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Isdreik1));
            isdreik2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Isdreik2));
            psalyg1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg1));
            psalyg2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg2));
            psalyg3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg3));
            psalyg4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg4));
            psalyg5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg5));
            psalyg6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg6));
            psalyg7TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Psalyg7));
            pdokum1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum1));
            pdokum2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum2));
            pdokum3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum3));
            pdokum4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum4));
            pdokum5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum5));
            pdokum6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum6));
            pdokum7TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum7));
            pdokum8TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pdokum8));
            pvietaTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pvieta));
            // Only date box in this group of fields.
            pdataTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(eur.Header.Pdata));
            pparasTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(eur.Header.Pparas));
        }

        /// <summary>
        /// Validates the E01 company section first and only then redraws the E04S box, so the box
        /// is refreshed after validation of E01 has run.
        /// </summary>
        private void CountryChange(Object sender)
        {
            dataSource.Header.E01.Validate();
            E04STextBox.UpdateControl();
        }

        /// <summary>
        /// Builds a display-length text box for any document source passed in, not only this
        /// controller's header, using 10 and the given wigth as the other two arguments.
        /// </summary>
        public IUiControl GetGoodsTextBox(Core.Document.IDocument dataSources, int wigth)
        {
            var TB = GetDocumentDisplayLengthTextBox(dataSources, 10, wigth);
            return TB;
        }

        /// <summary>
        /// Runs the base refresh, then both company blocks, then derives the enabled state of the
        /// five E11 fields from E11POZ. This sets IsEnabled on the data fields, while the button
        /// handler sets IsEditMode on the controls; both follow the same flag.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            E01Controls.UpdateScreenElements();
            E03Controls.UpdateScreenElements();
            // Both branches touch the same five fields with one value; for example, with E11POZ
            // false the F, N, M, D and P fields all end up disabled.
            if (dataSource.Header.E11.E11POZ)
            {
                dataSource.Header.E11.E11F.IsEnabled = true;
                dataSource.Header.E11.E11N.IsEnabled = true;
                dataSource.Header.E11.E11M.IsEnabled = true;
                dataSource.Header.E11.E11D.IsEnabled = true;
                dataSource.Header.E11.E11P.IsEnabled = true;
            }
            else
            {
                dataSource.Header.E11.E11F.IsEnabled = false;
                dataSource.Header.E11.E11N.IsEnabled = false;
                dataSource.Header.E11.E11M.IsEnabled = false;
                dataSource.Header.E11.E11D.IsEnabled = false;
                dataSource.Header.E11.E11P.IsEnabled = false;
            }
        }
    }
}
