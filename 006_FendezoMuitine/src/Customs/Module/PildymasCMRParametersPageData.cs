/*
 * Builds the customs module's CMR user parameters page and keeps dependent controls enabled or
 * disabled to match the checkbox values they depend on. The constructor registers the page under
 * the "CMRVaztarastis" key and keeps the module cast, so both the layout and refresh steps can
 * refer to the module's parameter members. DefineUserParameters adds separators and bound controls
 * in display order, with two private helpers supplying a font picker and a fixed numeric list
 * picker. RefreshUserParameters then reads current values and switches Enabled on the members that
 * depend on them. The server and supervisor sections add no members.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    /// Class PildymasCMRParametersPageData
    /// </summary>
    public class PildymasCMRParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Module cast to CustomsModule, used by DefineUserParameters and RefreshUserParameters to
        /// name the parameter members to bind and toggle; only the rootNode constructor assigns it.
        /// </summary>
        private CustomsModule module;

        /// <summary>
        /// Initializes a new instance of the <see cref="PildymasCMRParametersPageData" /> class.
        /// </summary>
        public PildymasCMRParametersPageData() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PildymasCMRParametersPageData" /> class.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        public PildymasCMRParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, Klevas.Core.Application.UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "CMRVaztarastis", Lang.GetString("Pildymas"))
        {
            // The base constructor has already stored the environment's customs module in Module,
            // so the cast works on that instance.
            module = Module as CustomsModule;
        }

        /// <summary>
        /// Defines the user parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // Members appear on the page in the order they are added, so separators act as section
            // headings for the controls that follow them.
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), Klevas.Core.Display.Formater.Border.Top));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_C13, Lang.GetString("Neperkelti13")));
            page.Add(new ParameterPageSeparator(Lang.GetString("T21Surasymas"), Klevas.Core.Display.Formater.Border.Bottom));
            // This checkbox gates the text box below: RefreshUserParameters enables CMR_C21Txt
            // only while CMR_C21Flg is true.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_C21Flg, Lang.GetString("Irasyti"), () => Factory.UserInterface.CheckBoxes.CheckBox, true));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.CMR_C21Txt, null, () => Factory.UserInterface.TextBoxes.TextBox, true));
            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas")));
            // The picker is built inside the lambda, so a new FontUiModelPicker is created only
            // when the control factory is invoked.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.CMR_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker())));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_KlaustiBlanko, Lang.GetString("KlaustiKuriantCMR")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_11_Float, Lang.GetString("Svoriui3Skaicius")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_11_2sk, Lang.GetString("Svoriui2Spausdinti")));


            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_SpNum, Lang.GetString("SpausdintiCMRNr")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_SpBendrL11, Lang.GetString("BendrasSvoris")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_SpBendrL12, Lang.GetString("BendrasTuris")));

            page.Add(new ParameterPageSeparator(Lang.GetString("CMRPagalBD")));
            // Besides its own value, this flag decides in RefreshUserParameters whether
            // CMR_SG_What is enabled, but only while CMR_6_12_YES is checked.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_SG_IV, Lang.GetString("DaugSiuntejuIvairus"), null, true));
            // Master switch for this section: when false, RefreshUserParameters disables
            // CMR_10_YES, CMR_5_YES, CMR_PrSarKaiVirsSk and CMR_SG_What.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_6_12_YES, Lang.GetString("ItrauktiILangelius"), null, true));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_10_YES, Lang.GetString("Itraukti10"), null, true));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CMR_5_YES, Lang.GetString("Itraukti5"), null, true));

            page.Add(new ParameterPageSeparator());
            // Bound as an int; the list picker offers ids 1 to 15, each shown as its own number,
            // so the stored value is the chosen number itself.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module.CMR_PrSarKaiVirsSk, Lang.GetString("PateiktiSarasa"), () => GetPickerBindableControl(GetListPicker()), height: 40));
            page.Add(new ParameterValueUiModelControl<int>(Factory, module.CMR_SG_What, Lang.GetString("PazymetiPrekes"), () =>
            {
                // The option group is laid out vertically with two options, added in the order
                // shown, which sets their order on the page.
                var bindedControl = Factory.UserInterface.OptionGroups.OptionGroup;
                bindedControl.IsHorizontalFlow = false;
                bindedControl.Add(Lang.GetString("Siuntejui"));
                bindedControl.Add(Lang.GetString("Gavejui"));

                return bindedControl;
            }));
        }

        /// <summary>
        /// Gets the font picker.
        /// </summary>
        /// <returns>UiModelPickerDescriptor.</returns>
        private UiModelPickerDescriptor GetFontPicker()
        {
            // Initialize receives this page's Factory before the picker is returned for binding.
            var pickerControl = new FontUiModelPicker();
            pickerControl.Initialize(this.Factory);

            return pickerControl;
        }

        /// <summary>
        /// Gets the list picker.
        /// </summary>
        /// <returns>UiModelPickerDescriptor.</returns>
        private UiModelPickerDescriptor GetListPicker()
        {
            // Each EnumerationItem pairs an id with a label delegate returning the same number as
            // text, so for example id 7 displays "7".
            var items = new List<EnumerationItem>();
            items.Add(new EnumerationItem(1, (sender) => "1"));
            items.Add(new EnumerationItem(2, (sender) => "2"));
            items.Add(new EnumerationItem(3, (sender) => "3"));
            items.Add(new EnumerationItem(4, (sender) => "4"));
            items.Add(new EnumerationItem(5, (sender) => "5"));
            items.Add(new EnumerationItem(6, (sender) => "6"));
            items.Add(new EnumerationItem(7, (sender) => "7"));
            items.Add(new EnumerationItem(8, (sender) => "8"));
            items.Add(new EnumerationItem(9, (sender) => "9"));
            items.Add(new EnumerationItem(10, (sender) => "10"));
            items.Add(new EnumerationItem(11, (sender) => "11"));
            items.Add(new EnumerationItem(12, (sender) => "12"));
            items.Add(new EnumerationItem(13, (sender) => "13"));
            items.Add(new EnumerationItem(14, (sender) => "14"));
            items.Add(new EnumerationItem(15, (sender) => "15"));

            // The items list is handed to the combo box picker as its full set of choices.
            var pickerControl = new EnumComboBoxUiModelPicker(items);

            return pickerControl;
        }
        /// <summary>
        /// Defines the server parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Defines the supervisor parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Refreshes the user parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            // Base refresh runs first, so the Enabled states set below are applied after it.
            base.RefreshUserParameters(page);

            // Example: CMR_C21Flg false makes the first branch fail, and the CMR_C21Txt text box
            // is disabled.
            var valueIsChargeUp = GetValue<bool>(module.CMR_C21Flg);
            if (valueIsChargeUp)
                page.ExecuteValueMember(module.CMR_C21Txt, item => item.Enabled = true);
            else
                page.ExecuteValueMember(module.CMR_C21Txt, item => item.Enabled = false);

            // CMR_6_12_YES controls the whole group below; when false, every dependent member is
            // disabled whatever CMR_SG_IV holds.
            var value612Yes = GetValue<bool>(module.CMR_6_12_YES);
            if (value612Yes)
            {
                page.ExecuteValueMember(module.CMR_10_YES, item => item.Enabled = true);
                page.ExecuteValueMember(module.CMR_5_YES, item => item.Enabled = true);
                page.ExecuteValueMember(module.CMR_PrSarKaiVirsSk, item => item.Enabled = true);
                // This disable is overridden a few lines below, because the CMR_SG_IV check sets
                // CMR_SG_What's final state. Example: CMR_6_12_YES true and CMR_SG_IV false leave
                // CMR_SG_What enabled.
                page.ExecuteValueMember(module.CMR_SG_What, item => item.Enabled = false);
                var value5Yes = GetValue<bool>(module.CMR_SG_IV);
                if (value5Yes)
                    page.ExecuteValueMember(module.CMR_SG_What, item => item.Enabled = false);
                else
                    page.ExecuteValueMember(module.CMR_SG_What, item => item.Enabled = true);

            }
            else
            {
                // With CMR_6_12_YES unchecked, each of these four members is disabled.
                page.ExecuteValueMember(module.CMR_10_YES, item => item.Enabled = false);
                page.ExecuteValueMember(module.CMR_5_YES, item => item.Enabled = false);
                page.ExecuteValueMember(module.CMR_PrSarKaiVirsSk, item => item.Enabled = false);
                page.ExecuteValueMember(module.CMR_SG_What, item => item.Enabled = false);
            }
        }
    }
}
