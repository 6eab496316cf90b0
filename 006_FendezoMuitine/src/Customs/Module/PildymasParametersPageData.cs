/*
 * Builds the user section of the customs module's parameter page as an ordered list of separators
 * and value controls, each bound to a parameter object held by the module. Three lazily created
 * reference items back lookup pickers for codes of one, six and two characters, and a fixed list
 * picker offers 4, 6 or 8. RefreshUserParameters then turns dependent fields on or off from the
 * current values of two checkboxes. The module field, set in the parameterised constructor, is
 * read by both the define and refresh steps. Server and supervisor sections add nothing.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Module;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Collections.Generic;
using System.Text;
using Fendezo.Muitine.Basic.Classification.MuitinesSandeliai;
using Fendezo.Muitine.Basic.Classification.Salys;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    /// Parameter page for the customs module; the base class supplies Factory, Module, GetValue and
    /// the define/refresh hooks overridden here.
    /// </summary>
    public class PildymasParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Base Module cast with "as", so it is null when that module is not a CustomsModule; every
        /// page member takes its parameter object from it.
        /// </summary>
        private CustomsModule module;
        /// <summary>
        /// Cached per page instance and created on first read by the matching property getter.
        /// </summary>
        private DocumentReferenceItem<string> tipasRecord = null;
        private DocumentReferenceItem<string> sandelRecord = null;
        private DocumentReferenceItem<string> salisRecord = null;

        /// <summary>
        /// Leaves module unassigned; only the other constructor sets it.
        /// </summary>
        public PildymasParametersPageData() { }

        /// <summary>
        /// Hands the root node, the UI factory, the environment's customs module, the key
        /// "BdParametrai" and a localised title to the base, then reads the module back through the
        /// base Module property.
        /// </summary>
        public PildymasParametersPageData(Klevas.Core.Parameters.ParametersModuleTree rootNode)
            : base(rootNode, Klevas.Core.Application.UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdParametrai", Lang.GetString("Pildymas"))
        {
            module = Module as CustomsModule;
        }

        /// <summary>
        /// Members appear on the page in Add order. RefreshUserParameters locates members by their
        /// parameter objects, so _vie_txt and the six _L40_ fields it toggles must be added here.
        /// </summary>
        protected override void DefineUserParameters(Klevas.Core.Parameters.ParametersPageMemberCollection page)
        {
            page.Add(
                new ParameterPageSeparator(Lang.GetString("PagalNutylejima"), 2)
                );

            page.Add(
                new ParameterPageSeparator(Lang.GetString("PVieta54"), 2)
            );



            // An int parameter shown as a checkbox; RefreshUserParameters treats the value 1 as
            // the state that enables the text field added next.
            page.Add(
                new ParameterValueUiModelControl<int>(Factory, module._vie_flg, Lang.GetString("Irasyti"), () => Factory.UserInterface.CheckBoxes.CheckBox)
                {
                    HasCaption = true
                }
                );

            // Passes a null caption and no control factory.
            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._vie_txt, null)
                );

            page.Add(
                new ParameterPageSeparator(Lang.GetString("MSandėlis49"), 5)
            );

            // This and the next two fields use lookup pickers. Each editor is an upper-case text
            // box capped at the code length of its reference item.
            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._cBD_L49Tip, module.Lbl17, () => GetPickerBindableControl(GetTipasPicker()), false, 30)
            );

            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._cBD_L49Kod, (string)module.Lbl15, () => GetPickerBindableControl(GetSandelPicker()), false, 70)
            );
            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._cBD_L49Sal, null, () => GetPickerBindableControl(GetSalisPicker()), false, 40)
            );

            page.Add(
                new ParameterPageSeparator(Lang.GetString("Pildymas"), 1)
            );

            // The following boolean parameters are plain checkboxes with captions shown.
            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._lBD_L50ByL18, Lang.GetString("TrRasti"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._lBD_L06toL31, Lang.GetString("PrekePerkelti"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._L35_L38, Lang.GetString("L38"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._L2_L15, Lang.GetString("PerkeltiKoda"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._L8_L17, Lang.GetString("SalisI17"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module.ShowRequiredTaxesDocuments, Lang.GetString("PateiktiReikalaujamuSarasa"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module.SortD44List, Lang.GetString("SortD44List"), () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                {
                    HasCaption = true
                }
                );

            // Unlike the checkboxes above, this one passes true and 20 as the last two constructor
            // arguments.
            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module.FillBalancingInfoOnN337document, Lang.GetString("FillBalancingInfoOnN337document"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 20)
                {
                    HasCaption = true
                }
                );

            page.Add(
                new ParameterPageSeparator(null, 9)
            );

            // The caption joins a localised string and a module label with one space. Its value
            // gates the six fields below.
            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._L40_Auto, $"{Lang.GetString("T40Auto")} {module.Lbl110}", () => Factory.UserInterface.CheckBoxes.CheckBox, true)
                {
                    HasCaption = true
                }
                );

            // This field and the five below are enabled only while _L40_Auto is true, as set in
            // RefreshUserParameters.
            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._L40_Tipas, null, () => Factory.UserInterface.TextBoxes.TextBox, true, 20)
                );


            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._L40_Kodas, null, () => Factory.UserInterface.TextBoxes.TextBox, true, 42)
                );

            page.Add(
                new ParameterValueUiModelControl<string>(Factory, module._L40_Skirt, module.Lbl18, () => Factory.UserInterface.TextBoxes.TextBox, true, 20)
                );

            page.Add(
                new ParameterValueUiModelControl<bool>(Factory, module._L40_Auto_No, module.Lbl111, () => Factory.UserInterface.CheckBoxes.CheckBox, true, 20)
                {
                    HasCaption = true
                }
                );

            // Int parameters edited in ordinary text boxes.
            page.Add(
                new ParameterValueUiModelControl<int>(Factory, module._L40_Numer, null, () => Factory.UserInterface.TextBoxes.TextBox, true, 45)
                );


            page.Add(
                new ParameterValueUiModelControl<int>(Factory, module._L40_NrEK, module.Lbl113, () => Factory.UserInterface.TextBoxes.TextBox, true, 45)
                );

            page.Add(
                new ParameterPageSeparator(null, 2)
            );
            // The value is picked from the fixed list 4, 6, 8 built by GetListPicker.
            page.Add(
                new ParameterValueUiModelControl<int>(Factory, module._SpZenklSk, module.Lbl114, () => GetPickerBindableControl(GetListPicker()), false, 40)
                );

            page.Add(
                new ParameterPageSeparator(null, 1)
            );

            // The two checkboxes under this label appear only while the trader module is active;
            // otherwise they are not on the page at all.
            if (module.MuitineEnvironment.TraderModule.IsActive)
            {
                page.Add(
                new ParameterPageSeparator(module.Lbl115, 1)
                );

                // The captions "BD" and "BDK" are literal strings, not localised.
                page.Add(
                    new ParameterValueUiModelControl<bool>(Factory, module._FillByAuthBD, "BD", () => Factory.UserInterface.CheckBoxes.CheckBox, true, 20)
                    {
                        HasCaption = true
                    }
                    );

                page.Add(
                    new ParameterValueUiModelControl<bool>(Factory, module._FillByAuthBDK, "BDK", () => Factory.UserInterface.CheckBoxes.CheckBox, false)
                    {
                        HasCaption = true
                    }
                    );


            }
        }

        /// <summary>
        /// Each item pairs an int value with a lambda returning its display text and ignoring the
        /// sender. A new list and a new picker are built on every call.
        /// </summary>
        private UiModelPickerDescriptor GetListPicker()
        {
            List<EnumerationItem> itemList = new List<EnumerationItem>();
            itemList.Add(new EnumerationItem(4, (sender) => "4"));
            itemList.Add(new EnumerationItem(6, (sender) => "6"));
            itemList.Add(new EnumerationItem(8, (sender) => "8"));

            var categoryFlagPicker = new EnumComboBoxUiModelPicker(itemList);
            return categoryFlagPicker;
        }

        /// <summary>
        /// Lazily created reference to the sanzenkl classification, keyed by its "kodas" column and
        /// capped at one character. The setter swaps the cached item, and later calls to
        /// GetTipasPicker use the replacement because they read this property.
        /// </summary>
        public DocumentReferenceItem<string> TipasRecord
        {
            get
            {
                if (tipasRecord == null)
                {
                    // Passes the literal "Value" as the last argument, where the other two records
                    // use nameof of their pavad field.
                    tipasRecord = new DocumentReferenceItem<string>(typeof(sanzenkl), "kodas", null, "", this, "Value")
                    { MaxLength = 1 }; //1
                }
                return tipasRecord;
            }
            set { tipasRecord = value; }
        }
        /// <summary>
        /// Wraps TipasRecord in a classification picker whose editor comes from the lambda;
        /// Initialize(Factory) runs before the descriptor is returned.
        /// </summary>
        private UiModelPickerDescriptor GetTipasPicker()
        {
            var classificationFieldPicker = new ClassificationUiModelPickerDescriptor(this.TipasRecord, () =>
            {
                IUiBindableControl uiControl = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                // Matches the record's MaxLength of 1; if one limit is changed, change the other
                // too.
                uiControl.MaxLength = 1;
                return uiControl;
            });
            classificationFieldPicker.Initialize(Factory);

            return classificationFieldPicker;
        }

        /// <summary>
        /// Lazily created reference to the sandel classification by "kodas", capped at six
        /// characters. The last argument names the pavad field.
        /// </summary>
        public DocumentReferenceItem<string> SandelRecord
        {
            get
            {
                if (sandelRecord == null)
                {
                    sandelRecord = new DocumentReferenceItem<string>(typeof(sandel), "kodas", null, "", this, nameof(sandel.Fields.pavad))
                    { MaxLength = 6 }; //6
                }
                return sandelRecord;
            }
            set { sandelRecord = value; }
        }
        /// <summary>
        /// Same pattern as GetTipasPicker, but built on SandelRecord.
        /// </summary>
        private UiModelPickerDescriptor GetSandelPicker()
        {
            var classificationFieldPicker = new ClassificationUiModelPickerDescriptor(this.SandelRecord, () =>
            {
                IUiBindableControl uiControl = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                // Kept equal to SandelRecord's MaxLength of 6.
                uiControl.MaxLength = 6;
                return uiControl;
            });
            classificationFieldPicker.Initialize(Factory);

            return classificationFieldPicker;
        }

        /// <summary>
        /// Lazily created reference to the salys classification by "kodas", capped at two
        /// characters.
        /// </summary>
        public DocumentReferenceItem<string> SalisRecord
        {
            get
            {
                if (salisRecord == null)
                {
                    salisRecord = new DocumentReferenceItem<string>(typeof(salys), "kodas", null, "", this, nameof(salys.Fields.pavad))
                    { MaxLength = 2 }; //2
                }
                return salisRecord;
            }
            set { salisRecord = value; }
        }
        /// <summary>
        /// Same pattern again, built on SalisRecord.
        /// </summary>
        private UiModelPickerDescriptor GetSalisPicker()
        {
            var classificationFieldPicker = new ClassificationUiModelPickerDescriptor(this.SalisRecord, () =>
            {
                IUiBindableControl uiControl = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                // Kept equal to SalisRecord's MaxLength of 2.
                uiControl.MaxLength = 2;
                return uiControl;
            });
            classificationFieldPicker.Initialize(Factory);

            return classificationFieldPicker;
        }


        /// <summary>
        /// Left empty: this page defines no server parameters.
        /// </summary>
        protected override void DefineServerParameters(Klevas.Core.Parameters.ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Left empty: this page defines no supervisor parameters.
        /// </summary>
        protected override void DefineSupervisorParameters(Klevas.Core.Parameters.ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Runs the base refresh first, then sets the Enabled state of the dependent members from
        /// the values currently held on the page.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

            // Only the exact value 1 enables _vie_txt. For example, 0 disables it, and so would 2,
            // because it falls into the else branch.
            int IrasytiPaskelb = GetValue<int>(module._vie_flg);
            if (IrasytiPaskelb == 1)
            {
                page.ExecuteValueMember(module._vie_txt, item => item.Enabled = true);
            }
            else
                page.ExecuteValueMember(module._vie_txt, item => item.Enabled = false);

            //Tuscias Auto 40
            bool tuscias40 = this.GetValue<bool>(module._L40_Auto);
            // True enables all six _L40_ fields and false disables all six. _L40_Auto itself is
            // never disabled, so the user can always switch the group back on.
            if (tuscias40)
            {
                page.ExecuteValueMember(module._L40_Tipas, item => item.Enabled = true);
                page.ExecuteValueMember(module._L40_Kodas, item => item.Enabled = true);
                page.ExecuteValueMember(module._L40_Skirt, item => item.Enabled = true);
                page.ExecuteValueMember(module._L40_Auto_No, item => item.Enabled = true);
                page.ExecuteValueMember(module._L40_Numer, item => item.Enabled = true);
                page.ExecuteValueMember(module._L40_NrEK, item => item.Enabled = true);
            }
            else
            {
                page.ExecuteValueMember(module._L40_Tipas, item => item.Enabled = false);
                page.ExecuteValueMember(module._L40_Kodas, item => item.Enabled = false);
                page.ExecuteValueMember(module._L40_Skirt, item => item.Enabled = false);
                page.ExecuteValueMember(module._L40_Auto_No, item => item.Enabled = false);
                page.ExecuteValueMember(module._L40_Numer, item => item.Enabled = false);
                page.ExecuteValueMember(module._L40_NrEK, item => item.Enabled = false);
            }
        }
    }
}
