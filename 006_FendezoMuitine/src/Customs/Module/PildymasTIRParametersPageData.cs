/*
 * Defines the user-level CARNET parameter page of the customs module. It has a T14 default,
 * fill-and-print settings with a font picker and four flags, and a creation section pairing a flag
 * with a choice between two values. The controls bind to Tir_, TIR_ and TirByOther_ properties of
 * the CustomsModule taken from the base Module. RefreshUserParameters reads TirByOther_09 and
 * enables TirByOther_09to only while it is true, so the choice is editable only when the flag is
 * set.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Module
{
    public class PildymasTIRParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        private CustomsModule module;
        public PildymasTIRParametersPageData()
        {

        }

        /// <summary>
        /// The as-cast leaves module null if the base's Module is not a CustomsModule, and the
        /// parameterless constructor never sets it at all.
        /// </summary>
        public PildymasTIRParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "CARNET", Lang.GetString("Pildymas"))
        {
            module = Module as CustomsModule;
        }
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {

            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Tir_T14V, Lang.GetString("T14Vieta"), () => Factory.UserInterface.TextBoxes.TextBox));

            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));

            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Tir_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false) { });
            // Here default is the null value of the delegate parameter, so these flags pass no
            // control factory of their own, unlike the check box rows on the other pages.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.TIR_AskTemplate, Lang.GetString("AskEachTimeCreatingTir"), default, false));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Tir_11_Float, Lang.GetString("Svoriui3Skaicius"), default, false));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Tir_SpBendrL11, Lang.GetString("BendrasSvoris"), default, false));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Tir_12_Sum, Lang.GetString("SumuotiVietuSk"), default, false));

            page.Add(new ParameterPageSeparator(Lang.GetString("TIRKurimas"), 2));

            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.TirByOther_09, Lang.GetString("ItrauktiI"), default, true));
            // The caption is null, and the value comes from the enumeration picker, so the stored
            // string is "9" or "10".
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.TirByOther_09to, null, () => GetPickerBindableControl(GetListPicker()), true));
        }

        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker list = new FontUiModelPicker();
            list.Initialize(Factory);
            return list;
        }

        /// <summary>
        /// Builds a combo picker over two items whose stored values are "9" and "10". The captions
        /// are lambdas, so the localized text is fetched when a lambda is invoked, not when the
        /// list is built.
        /// </summary>
        private UiModelPickerDescriptor GetListPicker()
        {

            var list = new List<EnumerationItem>();

            list.Add(new EnumerationItem("9", (sender) => Lang.GetString("T9Langeli")));
            list.Add(new EnumerationItem("10", (sender) => Lang.GetString("T10Langeli")));

            Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker pickerParameterList = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(list);


            return pickerParameterList;
        }
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {

        }
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {

        }


        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

            // Example: if TirByOther_09 is false, the TirByOther_09to combo is disabled. Once the
            // flag is true and the page refreshes, the combo is enabled.
            bool num = GetValue(module.TirByOther_09);

            if (num == true)
            {
                page.ExecuteValueMember(module.TirByOther_09to, item => item.Enabled = true);

            }

            else page.ExecuteValueMember(module.TirByOther_09to, item => item.Enabled = false);



        }
    }
}
