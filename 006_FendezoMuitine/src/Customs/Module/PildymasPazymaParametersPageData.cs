/*
 * Defines the user-level Pazyma parameter page of the customs module. It has a company details
 * section with four text fields, and a fill-and-print section with a font picker, an
 * auto-numbering check box and a series text box. Every control binds to a property of the
 * CustomsModule taken from the base Module, so the one-argument constructor must run before any
 * Define or Refresh method. RefreshUserParameters reads the auto-numbering flag and enables or
 * disables the series and number members to match. The server and supervisor levels add nothing.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using System;

namespace Fendezo.Muitine.Customs.Module
{
    public class PildymasPazymaParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        /// <summary>
        /// Set only by the one-argument constructor. The parameterless constructor leaves it null,
        /// and every Define and Refresh override in this class dereferences it.
        /// </summary>
        private CustomsModule module;
        public PildymasPazymaParametersPageData()
        {

        }

        /// <summary>
        /// Hands the base the tree node, the shared UI factory, the customs module, the fixed
        /// identifier "PazymaSaskaita" and a localized caption. The as-cast gives null if the
        /// base's Module is not a CustomsModule.
        /// </summary>
        public PildymasPazymaParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "PazymaSaskaita", Lang.GetString("Pildymas"))
        {
            module = Module as CustomsModule;
        }
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("PrekImonesRekvizitai"), 1));

            // The control is passed as a delegate rather than an instance, so the text box is only
            // created when that delegate is invoked.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_ImPav, Lang.GetString("Pavadinimas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 400));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_IMVAD, Lang.GetString("Vadovas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 200));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_IMFIN, Lang.GetString("Finansininkas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 200));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_PARDDOK, Lang.GetString("PateiktiDok"), () => Factory.UserInterface.TextBoxes.TextBox, false, 350));
          
            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 4));

            // GetFontPicker runs inside the delegate, so each invocation builds a new picker
            // instead of sharing one.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.PAZ_AutoNumbering, Lang.GetString("AutomatinisNumer"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PAZ_AutoNumbSerija, Lang.GetString("Serija"), () => Factory.UserInterface.TextBoxes.UpperCaseTextBox, false, 35));


        }
        /// <summary>
        /// Creates a fresh FontUiModelPicker and initializes it with this page's Factory before
        /// returning it as a descriptor.
        /// </summary>
        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker list = new FontUiModelPicker();
            list.Initialize(Factory);
            return list;
        }
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {

        }
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {

        }


        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            // The base refresh runs first, so the enabled states set below are applied after
            // whatever the base does.
            base.RefreshUserParameters(page);



            // Example: with auto-numbering unchecked, GetValue returns false and both the series
            // and number members are disabled. Checking it enables both on the next refresh.
            bool num = GetValue(module.PAZ_AutoNumbering);



            if (num == true)
            {
                page.ExecuteValueMember(module.PAZ_AutoNumbSerija, item => item.Enabled = true);
                page.ExecuteValueMember(module.PAZ_AutoNumbNumeris, item => item.Enabled = true);



            }
            else
            {
                page.ExecuteValueMember(module.PAZ_AutoNumbSerija, item => item.Enabled = false);
                page.ExecuteValueMember(module.PAZ_AutoNumbNumeris, item => item.Enabled = false);


            }
        }
    }
}
