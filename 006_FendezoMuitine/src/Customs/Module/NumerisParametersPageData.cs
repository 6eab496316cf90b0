/*
 * Builds a parameters page around one BDKNumberGenerator. Four custom rows show the generator's
 * text segments and its three numeric settings (code, day and sequence positions), and a checkbox
 * binds the module's BDKc_nch value. Each row builder creates its panel on the first call and
 * caches it. Later calls only copy the current generator values into the cached controls. When the
 * user leaves one of the three numeric rows, ShowNumber writes the entered value into the
 * generator, reinitializes it and re-runs every row builder, so all rows show refreshed values. A
 * button on the text row opens a modal list picker over orgalie records.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    ///This page data class defines parameters located on a "Numeris" page.
    /// </summary>
    public class NumerisParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Set by the rootNode constructor with an `as` cast, so it is null if the environment's
        /// CustomsModule is not a CustomsModule; the parameterless constructor leaves it null.
        /// </summary>
        private CustomsModule module;
        /// <summary>
        /// Single generator whose values all rows read and ShowNumber writes; every row and
        /// ShowNumber work on this one instance.
        /// </summary>
        private BDKNumberGenerator generator = new BDKNumberGenerator(MuitineApplication.Environment);
        /// <summary>
        /// Created lazily by OrgaRecord on first read.
        /// </summary>
        private DocumentReferenceItem<string> orgaRecordField = null;
        /// <summary>
        /// Panel for the text-segment row; a non-null value is what tells GetTextControl to refresh
        /// instead of building again.
        /// </summary>
        private IUiContainer container;
        private IUiControl control1;
        private IUiControl control2;
        private IUiControl control3;
        private IUiControl control4;
        private IUiControl control5;
        private IUiControl control6;
        private IUiControl control7;
        private IUiControl control8;
        private IUiControl control9;
        /// <summary>
        /// Cached panels for the code, day and sequence rows; each non-null value switches its
        /// builder to refresh-only mode.
        /// </summary>
        private IUiContainer containerKod;
        private IUiContainer containerDat;
        private IUiContainer containerEil;
        private IUiControl control11;
        private IUiControl control10;
        private IUiControl control12;
        private IUiControl controld;
        private IUiControl control13;
        private IUiControl controle;


        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        public NumerisParametersPageData()
            : base()
        {

        }

        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        /// <param name="rootNode">Hosting treeview root node instance.</param>
        public NumerisParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "BdkParametrai", Lang.GetString("Numeris"))
        {
            this.module = this.Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // The generator is initialized before any row is created, so the lambdas below read
            // prepared values when the page first asks for the controls.
            generator.Initialize();
            // Each row is passed as a factory lambda, so the page calls the builder itself;
            // repeated calls return the same cached panel with refreshed text.
            page.Add(new ParameterPageCustomControl(() => this.GetTextControl()));
            page.Add(new ParameterPageCustomControl(() => this.GetKodControl()));
            page.Add(new ParameterPageCustomControl(() => this.GetDatControl()));
            page.Add(new ParameterPageCustomControl(() => this.GetEilControl()));
            page.Add(new ParameterValueUiModelControl<bool>(this.Factory, module.BDKc_nch, Lang.GetString("KlaustiKuriantBDK"), () => this.Factory.UserInterface.CheckBoxes.CheckBox, false) { HasCaption = true });
        }

        /// <summary>
        /// Returns the row of nine text boxes, one per generator segment TxtS01 to TxtS19, with an
        /// organisation button after the second box.
        /// </summary>
        private IUiControl GetTextControl()
        {
            // Refresh path: after the first build, only the texts are copied from the generator
            // and the same panel instance is returned.
            if (container != null)
            {
                control1.Text = generator.TxtS01;
                control2.Text = generator.TxtS02;
                control3.Text = generator.TxtS13;
                control4.Text = generator.TxtS14;
                control5.Text = generator.TxtS15;
                control6.Text = generator.TxtS16;
                control7.Text = generator.TxtS17;
                control8.Text = generator.TxtS18;
                control9.Text = generator.TxtS19;

                return container;
            }
            else
            {
                container = this.Factory.UserInterface.Containers.Panel;
                container.AutoSize = false;

                control1 = this.Factory.UserInterface.TextBoxes.TextBox;
                control1.Text = generator.TxtS01;
                control1.Width = 20;
                control1.UiDockStyle = UiDockStyle.Left;
                control1.AutoSize = false;
                // The first two boxes force upper-case input; the remaining seven do not.
                control1.IsUpperCase = true;
                control2 = this.Factory.UserInterface.TextBoxes.TextBox;
                control2.Text = generator.TxtS02;
                control2.UiDockStyle = UiDockStyle.Left;
                control2.Width = 150;
                control2.AutoSize = false;
                control2.IsUpperCase = true;
                control2.ToolTipText = "2-12";
                var button3 = this.Factory.UserInterface.Buttons.Button;
                button3.Text = Lang.GetString("Organizacijos");
                button3.Size = new Size(150, 23);
                button3.Click += ShowOrga;
                // Width is set after Size, so the button ends up 100 wide and 23 high rather than
                // 150.
                button3.Width = 100;
                button3.UiDockStyle = UiDockStyle.Left;

                control3 = this.Factory.UserInterface.TextBoxes.TextBox;
                control3.Text = generator.TxtS13;
                control3.Width = 20;
                control3.UiDockStyle = UiDockStyle.Left;
                control3.AutoSize = false;
                control4 = this.Factory.UserInterface.TextBoxes.TextBox;
                control4.Text = generator.TxtS14;
                control4.Width = 20;
                control4.UiDockStyle = UiDockStyle.Left;
                control4.AutoSize = false;
                control5 = this.Factory.UserInterface.TextBoxes.TextBox;
                control5.Text = generator.TxtS15;
                control5.Width = 20;
                control5.UiDockStyle = UiDockStyle.Left;
                control5.AutoSize = false;
                control6 = this.Factory.UserInterface.TextBoxes.TextBox;
                control6.Text = generator.TxtS16;
                control6.Width = 20;
                control6.UiDockStyle = UiDockStyle.Left;
                control6.AutoSize = false;
                control7 = this.Factory.UserInterface.TextBoxes.TextBox;
                control7.Text = generator.TxtS17;
                control7.Width = 20;
                control7.UiDockStyle = UiDockStyle.Left;
                control7.AutoSize = false;
                control8 = this.Factory.UserInterface.TextBoxes.TextBox;
                control8.Text = generator.TxtS18;
                control8.Width = 20;
                control8.UiDockStyle = UiDockStyle.Left;
                control8.AutoSize = false;
                control9 = this.Factory.UserInterface.TextBoxes.TextBox;
                control9.Text = generator.TxtS19;
                control9.Width = 20;
                control9.UiDockStyle = UiDockStyle.Left;
                control9.AutoSize = false;

                container.AddControl(control1);
                container.AddControl(control2);
                container.AddControl(button3);
                container.AddControl(control3);
                container.AddControl(control4);
                container.AddControl(control5);
                container.AddControl(control6);
                container.AddControl(control7);
                container.AddControl(control8);
                container.AddControl(control9);
                // The panel width is the sum of its children's widths: 20 + 150 + 100 + 7 × 20 =
                // 410, with a fixed height of 22.
                container.Size = new Size(control1.Width + control2.Width + button3.Width + control3.Width + control4.Width + control5.Width + control6.Width + control7.Width + control8.Width + control9.Width, 22);
                container.Initialize();
                return container;
            }
        }
        /// <summary>
        /// Returns the code row: a caption, an editable integer box holding TxtUserKod1, a "--"
        /// caption and a view box holding TxtUserKod2.
        /// </summary>
        private IUiControl GetKodControl()
        {
            if (containerKod != null)
            {
                control10.Text = generator.TxtUserKod1.ToString();
                control11.Text = generator.TxtUserKod2.ToString();
                return containerKod;
            }
            else
            {
                containerKod = this.Factory.UserInterface.Containers.Panel;
                containerKod.AutoSize = false;

                var control = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control.Text = Lang.GetString("DarbuotojoKodas");
                control.Width = 150;
                control.UiDockStyle = UiDockStyle.Left;
                control.AutoSize = false;

                control10 = this.Factory.UserInterface.NumberBoxes.IntegerTextBox;
                control10.Text = generator.TxtUserKod1.ToString();
                control10.Width = 30;
                control10.UiDockStyle = UiDockStyle.Left;
                control10.AutoSize = false;

                var control1 = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control1.Text = "--" + Lang.GetString("pozicijos");
                control1.Width = 60;
                control1.UiDockStyle = UiDockStyle.Left;
                control1.AutoSize = false;

                control11 = this.Factory.UserInterface.NumberBoxes.ViewIntegerTextBox;
                control11.Text = generator.TxtUserKod2.ToString();
                control11.Width = 30;
                control11.Name = "19";
                control11.UiDockStyle = UiDockStyle.Left;
                control11.AutoSize = false;

                // Children are added in the reverse of their creation order, and the tab order is
                // then set explicitly, from 0 on the view box to 3 on the caption.
                containerKod.AddControl(control11);
                containerKod.AddControl(control1);
                containerKod.AddControl(control10);
                containerKod.AddControl(control);
                control.TabIndex = 3;
                control10.TabIndex = 2;
                control1.TabIndex = 1;
                control11.TabIndex = 0;

                // Leaving the row passes only the code text to ShowNumber; the day and sequence
                // arguments stay null, so those settings are not touched.
                containerKod.Leave += (object o, EventArgs e) =>
                {
                    this.ShowNumber(control10.Text, null, null);
                };
                // The width works out to 150 + 30 + 60 + 30 = 270; the height is fixed at 22, the
                // same as the other rows.
                containerKod.Width = control.Width + control10.Width + control1.Width + control11.Width;
                containerKod.Height = 22;
                return containerKod;
            }
        }
        /// <summary>
        /// Same layout as the code row, but it is bound to TxtMDiena1 (editable) and TxtMDiena2
        /// (view only).
        /// </summary>
        private IUiControl GetDatControl()
        {
            if (containerDat != null)
            {
                controld.Text = generator.TxtMDiena1.ToString();
                control12.Text = generator.TxtMDiena2.ToString();
                return containerDat;
            }
            else
            {
                containerDat = this.Factory.UserInterface.Containers.Panel;
                containerDat.AutoSize = false;

                var control = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control.Text = Lang.GetString("MenesioDiena");
                control.Width = 150;
                control.UiDockStyle = UiDockStyle.Left;
                control.AutoSize = false;

                controld = this.Factory.UserInterface.NumberBoxes.IntegerTextBox;
                controld.Text = generator.TxtMDiena1.ToString();
                controld.Width = 30;
                controld.UiDockStyle = UiDockStyle.Left;
                controld.AutoSize = false;

                var control1 = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control1.Text = "--" + Lang.GetString("pozicijos");
                control1.Width = 60;
                control1.UiDockStyle = UiDockStyle.Left;
                control1.AutoSize = false;

                control12 = this.Factory.UserInterface.NumberBoxes.ViewIntegerTextBox;
                control12.Text = generator.TxtMDiena2.ToString();
                control12.Width = 30;
                control12.UiDockStyle = UiDockStyle.Left;
                control12.AutoSize = false;
                // The view box is refreshed right after its text is set. The code row's view box
                // does not call UpdateControl.
                control12.UpdateControl();

                containerDat.AddControl(control12);
                containerDat.AddControl(control1);
                containerDat.AddControl(controld);
                containerDat.AddControl(control);
                control.TabIndex = 3;
                controld.TabIndex = 2;
                control1.TabIndex = 1;
                control12.TabIndex = 0;

                // Leaving the row sends only the day text to ShowNumber.
                containerDat.Leave += (object o, EventArgs e) =>
                {
                    this.ShowNumber(null, controld.Text, null);
                };
                containerDat.Width = control.Width + controld.Width + control1.Width + control12.Width;
                containerDat.Height = 22;
                return containerDat;
            }
        }

        /// <summary>
        /// Same layout again, bound to TxtEilNr1 (editable) and TxtEilNr2 (view only); leaving the
        /// row sends only the sequence text.
        /// </summary>
        private IUiControl GetEilControl()
        {
            if (containerEil != null)
            {
                controle.Text = generator.TxtEilNr1.ToString();
                control13.Text = generator.TxtEilNr2.ToString();
                return containerEil;
            }
            else
            {
                containerEil = this.Factory.UserInterface.Containers.Panel;
                containerEil.AutoSize = false;

                var control = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control.Text = Lang.GetString("EilesNumeris");
                control.Width = 150;
                control.UiDockStyle = UiDockStyle.Left;
                control.AutoSize = false;

                controle = this.Factory.UserInterface.NumberBoxes.IntegerTextBox;
                controle.Text = generator.TxtEilNr1.ToString();
                controle.Width = 30;
                controle.UiDockStyle = UiDockStyle.Left;
                controle.AutoSize = false;

                var control1 = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
                control1.Text = "--" + Lang.GetString("pozicijos");
                control1.Width = 60;
                control1.UiDockStyle = UiDockStyle.Left;
                control1.AutoSize = false;

                control13 = this.Factory.UserInterface.NumberBoxes.ViewIntegerTextBox;
                control13.Text = generator.TxtEilNr2.ToString();
                control13.Width = 30;
                control13.UiDockStyle = UiDockStyle.Left;
                control13.AutoSize = false;
                control13.UpdateControl();

                containerEil.AddControl(control13);
                containerEil.AddControl(control1);
                containerEil.AddControl(controle);
                containerEil.AddControl(control);
                control.TabIndex = 3;
                controle.TabIndex = 2;
                control1.TabIndex = 1;
                control13.TabIndex = 0;

                containerEil.Leave += (object o, EventArgs e) =>
                {
                    this.ShowNumber(null, null, controle.Text);
                };
                containerEil.Width = control.Width + controle.Width + control1.Width + control13.Width;
                containerEil.Height = 22;
                return containerEil;
            }
        }
        /// <summary>
        /// Created on first read as a reference item over orgalie using the "kodas" and
        /// "pavadinimas" fields. Assigning null makes the next read build a new one.
        /// </summary>
        public DocumentReferenceItem<string> OrgaRecord
        {
            get
            {
                if (orgaRecordField == null)
                    orgaRecordField = new DocumentReferenceItem<string>(typeof(orgalie), "kodas", null, string.Empty,
                        this, "pavadinimas");
                return orgaRecordField;
            }
            set => orgaRecordField = value;
        }

        /// <summary>
        /// Click handler for the button on the text row. It builds an orgalie list picker with an
        /// edit descriptor, starts it with a null row and an empty rectangle, and shows it modally
        /// at 300×1500.
        /// </summary>
        private void ShowOrga(object sender, EventArgs e)
        {
            OrgaListPickerUiModeForm<orgalie> d = new OrgaListPickerUiModeForm<orgalie>(args => new OrgalieEditUiModelDescriptor(args));
            var c = new DataSourceEventArgs((OrmEntityRowCore)null, new Rectangle());
            d.Initialize(UiSystem.Instance.Factory, c);
            var f = (IUiForm)d.GetControl();
            f.Size = new Size(300, 1500);
            f.UiShowDialog();
        }
        /// <summary>
        /// Applies one edited value to the generator, then rebuilds the generator's state and
        /// refreshes every row. A null argument leaves its group untouched. Text that is not an
        /// integer makes int.Parse throw a FormatException.
        /// </summary>
        protected void ShowNumber(string kodas, string data, string eilnr)
        {

            // Returns with no change when every argument is null or empty.
            if (string.IsNullOrEmpty(kodas)
                && string.IsNullOrEmpty(data)
                && string.IsNullOrEmpty(eilnr)) return;
            // Code group. For a non-"0" value such as "5", CSkyrik becomes "@", TxtUserKod2
            // becomes 6 and TxtUserKod1 becomes 5. For "0", CSkyrik becomes a space, TxtUserKod1
            // is set to 0, and TxtUserKod2 keeps its old value.
            if (kodas != null)
            {
                if (kodas != "0")
                {
                    generator.CSkyrik = "@";
                    generator.TxtUserKod2 = int.Parse(kodas) + 1;
                    // The comparison uses the new TxtUserKod2, so with TxtEilNr1 = 8 and kodas "5"
                    // (giving 6), ESkyrik is set to "#".
                    if (generator.TxtEilNr1 > generator.TxtUserKod2)
                        generator.ESkyrik = "#";
                    generator.TxtUserKod1 = int.Parse(kodas);
                }
                else
                {
                    generator.CSkyrik = " ";
                    generator.TxtUserKod1 = 0;
                }
            }
            if (data != null)
            {
                if (data != "0")
                {
                    if (generator.TxtUserKod2 < int.Parse(data))
                        generator.CSkyrik = "@";
                    generator.DSkyrik = "$";
                    generator.TxtMDiena2 = int.Parse(data) + 1;
                    generator.TxtMDiena1 = int.Parse(data);
                }
                else
                {
                    generator.TxtMDiena1 = 0;
                }
            }
            // Sequence group. For "3", ESkyrik becomes "#", TxtEilNr1 becomes 3 and TxtEilNr2
            // becomes 4. For "0", only TxtEilNr1 is set to 0.
            if (eilnr != null)
            {
                if (eilnr != "0")
                {
                    generator.ESkyrik = "#";
                    generator.TxtEilNr1 = int.Parse(eilnr);
                    generator.TxtEilNr2 = int.Parse(eilnr) + 1;
                }
                else
                {
                    generator.TxtEilNr1 = 0;
                }
            }
            // The generator is reinitialized before the rows are refreshed, so the text row shows
            // segments recomputed from the new values. The four builder calls take their refresh
            // path once their panels exist.
            generator.Initialize();
            this.GetTextControl();
            this.GetKodControl();
            this.GetDatControl();
            GetEilControl();
        }
        /// <summary>
        /// No server-level or supervisor-level settings are defined on this page.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        { }


        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }
    }
}
