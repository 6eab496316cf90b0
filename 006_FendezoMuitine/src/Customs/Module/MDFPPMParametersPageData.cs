/*
 * Builds the MdfPpm settings page for the customs module's BdkParametrai member by binding module
 * parameter values to controls: a coded combo box, check boxes, an option group, two folder
 * pickers and a final check box. RefreshUserParameters reads the current values back with
 * GetValue. It then enables or disables dependent members, so the option group decides which
 * folder field can be edited and the last check box controls another member.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Parameters;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Module
{
    public class MDFPPMParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Filled by casting Module with as in the constructor. DefineUserParameters and
        /// RefreshUserParameters read every bound value through this field.
        /// </summary>
        private Fendezo.Muitine.Customs.Module.CustomsModule module;

        public MDFPPMParametersPageData()
        {
        }

        public MDFPPMParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, nameof(CustomsModule.BdkParametrai)
                  , Lang.GetString("MdfPpm"))
        {
            this.module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {

            // Integer value chosen from GetKoduPicker's combo, labelled with module.lbl1 and 180
            // wide.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module.BDKmdf_lkl, module.lbl1, () => GetPickerBindableControl(GetKoduPicker()), false, 180, 0, false, 0));
            page.Add(new ParameterPageSeparator(null, 1));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKmdf_akn, Lang.GetString("ItrauktiBDK"), null, false, 130, 0, false, 0) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKmdf_akn, Lang.GetString("IsvalytiSarasaBDK"), null, false, 130, 0, false, 0) { HasCaption = true });

            // A captioned separator that groups the option group and the folder fields below it.
            page.Add(new ParameterPageSeparator(Lang.GetString("KopijuojantBDK"), 2));
            // Option group with three entries in a horizontal flow, the middle one added as null,
            // and SelectionStart set to 1. RefreshUserParameters uses its stored value to choose
            // which folder field is enabled.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module.BDKmdf_app, null, () => {
                IUiOptionControl ctrl = Factory.UserInterface.OptionGroups.OptionGroup;
                ctrl.SelectionStart = 1;
                ctrl.IsHorizontalFlow = true;
                ctrl.Add(Lang.GetString("PerrasytiMDF"));
                ctrl.Add(null);
                ctrl.Add(Lang.GetString("PrijuntiIArchyva"));
                ctrl.Width = 500;
                ctrl.AutoSize = false;

                return ctrl;
            }, true, 500, 0, false, 0));
            page.Add(new ParameterPageSeparator(null, 2));
            // Folder-name text boxes, 300 wide. Their enabled state is set in
            // RefreshUserParameters from BDKmdf_app.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.BDKexp_MDF1, null, () => Factory.UserInterface.FilePickers.FolderNameTextBox, false, 300, 0, false, 0));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.BDKexp_MDF2, null, () => Factory.UserInterface.FilePickers.FolderNameTextBox, false, 300, 0, false, 0));
            page.Add(new ParameterPageSeparator(null, 1));
            // Boolean whose current value enables or disables BDKmdfANDppmChangeDisk in
            // RefreshUserParameters.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKmdfANDppm, Lang.GetString("KopijuotiBDKSarasus"), null, true, 130, 0, false, 0) { HasCaption = true });

        }

        /// <summary>
        /// Combo picker over the integer keys 1 to 4, each with fixed display text.
        /// </summary>
        private UiModelPickerDescriptor GetKoduPicker()
        {
            List<EnumerationItem> cole = new List<EnumerationItem> {
                new EnumerationItem(1, (sender) => Lang.GetString("IBMBaltic")),
                new EnumerationItem(2, (sender) => "772 / 774"),
                new EnumerationItem(3, (sender) => "KBL"),
                new EnumerationItem(4, (sender) => "Baltic Windows (Ansi 1257)"),
            };

            return new EnumComboBoxUiModelPicker(cole);
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {

        }



        /// <summary>
        /// The base refresh runs first, then the current values are read and applied to the
        /// dependent members' Enabled flags.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

            // True enables BDKmdfANDppmChangeDisk and false disables it.
            bool ct = GetValue(module.BDKmdfANDppm);

            if (ct)
            {
                page.ExecuteValueMember(module.BDKmdfANDppmChangeDisk, item=> item.Enabled=true);
            }
            else
                page.ExecuteValueMember(module.BDKmdfANDppmChangeDisk, item=> item.Enabled=false);

            var visit = GetValue(module.BDKmdf_app);

            // Exactly one folder field is enabled at a time. A value of 1 enables BDKexp_MDF1 and
            // disables BDKexp_MDF2, while any other value, for example 0 or 2, does the reverse.
            if (visit == 1)
            {

                page.ExecuteValueMember(module.BDKexp_MDF1, item=> item.Enabled=true);
                page.ExecuteValueMember(module.BDKexp_MDF2, item=> item.Enabled=false);
            }
            else
            {
                page.ExecuteValueMember(module.BDKexp_MDF1, item => item.Enabled = false);
                page.ExecuteValueMember(module.BDKexp_MDF2, item => item.Enabled = true);
            }


        }

    }
}
