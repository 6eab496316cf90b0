/*
 * Defines the user-level SMGS fill-and-print parameter page of the customs module. It holds a font
 * picker and two check boxes, each bound to an SMGS_ property of the CustomsModule taken from the
 * base Module. There is no RefreshUserParameters override, so only the base refresh applies and no
 * control's enabled state follows another's value.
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
    public class PildymasSMGSParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        private CustomsModule module;
        public PildymasSMGSParametersPageData()
        {

        }

        public PildymasSMGSParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "SMGS", Lang.GetString("Pildymas"))
        {
            // The cast leaves this null when the base Module is not a CustomsModule, and the
            // parameterless constructor never assigns it. DefineUserParameters then fails on its
            // first module access.
            module = Module as CustomsModule;
        }
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));

            // The empty initializer sets no properties. The picker is built afresh each time the
            // delegate runs.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.SMGS_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false) { });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.SMGS_SpNum, Lang.GetString("SpausdintiSMGS"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 250) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.SMGS_OldLnt, Lang.GetString("PildomiKaipViena"), () => Factory.UserInterface.CheckBoxes.CheckBox, true) { HasCaption = true });
        }
        /// <summary>
        /// Returns a new FontUiModelPicker already initialized with Factory.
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
    }
}
