/*
 * Builds two settings pages for the customs module, one under the key "EUR1" and one under
 * "PolisasVG". Each constructor hands the base class the tree node, the shared UI factory, the
 * environment's customs module, the page key and a localized caption, then keeps a typed reference
 * to that module. DefineUserParameters adds separators and controls in display order, binding each
 * control to a value held on the module, while the server and supervisor sections stay empty. On
 * refresh, the second page enables or disables its blank picker according to the checkbox above
 * it.
 */
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using ComboBoxControl = Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    /// Settings page under the "EUR1" key whose controls all sit in the user section.
    /// </summary>
    public class PildymasEUR1ParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Typed view of the base Module; every binding in DefineUserParameters dereferences it, so
        /// it must be non-null before that runs.
        /// </summary>
        CustomsModule module;

        /// <summary>
        /// Leaves module null and skips the base setup, so DefineUserParameters would throw a
        /// NullReferenceException on an instance built this way.
        /// </summary>
        public PildymasEUR1ParametersPageData() { }

        public PildymasEUR1ParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, Muitine.Core.Application.MuitineApplication.Environment.CustomsModule, "EUR1", Lang.GetString("Pildymas"))
        {
            // The as cast yields null rather than throwing when Module is not a CustomsModule.
            module = Module as CustomsModule;
        }

        /// <summary>
        /// Controls appear in the order they are added, and each separator opens the next group.
        /// </summary>
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.LblEur, Lang.GetString("JudejimoAnketa"), () => Factory.UserInterface.TextBoxes.CaptionTextBox));

            page.Add(new ParameterPageSeparator());
            // Passes no caption here; the next box uses the literal caption "ir" rather than a
            // Lang key, so the two boxes edit separate module values side by side.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Eur1_E02S0, null, () => Factory.UserInterface.TextBoxes.TextBox));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Eur1_E02S, "ir", () => Factory.UserInterface.TextBoxes.TextBox));

            page.Add(new ParameterPageSeparator());
            // The lambda defers creating the picture box until the page builds its controls; it
            // shows the NaviLine bitmap at a fixed width of 80 and is marked as not a group.
            page.Add(new ParameterPageCustomControl(() =>
            {
                var pic = Factory.UserInterface.Pictures.PictureBox;
                pic.Image = Fendezo.Framework.Resources.BitmapResources.NaviLine;
                pic.Width = 80;
                return pic;
            })
            { IsGroup = false });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Eur1_E02S0Prn, Lang.GetString("Spausdinti"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });

            page.Add(new ParameterPageSeparator(null, 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Eur1_E12V, Lang.GetString("T12Vieta"), () => Factory.UserInterface.TextBoxes.TextBox, true));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Eur1_E11POZ, Lang.GetString("MuitinesZymos"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });

            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));
            // The font value is edited through a picker wrapped by GetPickerBindableControl, and
            // each run of the lambda gets a fresh picker from GetFontPicker.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Eur1_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker())));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.Eur1_SpNum, Lang.GetString("SpausdintiEUR"), null));
        }

        /// <summary>
        /// The picker is initialized with this page's Factory before it is returned, so callers
        /// receive it ready to use.
        /// </summary>
        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker picker = new FontUiModelPicker();
            picker.Initialize(Factory);
            return picker;
        }

        /// <summary>
        /// Left empty, so this page adds nothing to the server section.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Left empty, so this page adds nothing to the supervisor section.
        /// </summary>
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Only the base refresh runs, because no control on this page depends on another's value.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }
    }

    /// <summary>
    /// Settings page under the "PolisasVG" key, following the same construction and module-binding
    /// pattern as the EUR1 page.
    /// </summary>
    public class PildymasGarPolParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Null after the parameterless constructor or a failed cast, and DefineUserParameters
        /// dereferences it.
        /// </summary>
        CustomsModule module;

        public PildymasGarPolParametersPageData() { }

        public PildymasGarPolParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, Muitine.Core.Application.MuitineApplication.Environment.CustomsModule, "PolisasVG", Lang.GetString("Pildymas"))
        {
            // The as cast yields null rather than throwing when Module is not a CustomsModule.
            module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 2));
            // RefreshUserParameters reads this checkbox to decide whether the blank picker added
            // next is enabled.
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.lGaPo_KlaustiBlanko, Lang.GetString("NaudotiBlankus"), () => Factory.UserInterface.CheckBoxes.CheckBox, true) { HasCaption = true });
            // The bound string holds whichever code from GetListPicker is selected.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._PolBlank, null, () => GetPickerBindableControl(GetListPicker()), false, 200));

            page.Add(new ParameterPageSeparator(Lang.GetString("GarantoRekvizitaiKt"), 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_GKOD, Lang.GetString("ImKodas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 90));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_GPAV, Lang.GetString("Pavadinimas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 400));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_GADR, Lang.GetString("Adresas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 400));

            page.Add(new ParameterPageSeparator());
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_VIET, Lang.GetString("Vieta"), () => Factory.UserInterface.TextBoxes.TextBox, false, 160));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_ISVIST, Lang.GetString("IsvykimoIstaiga"), () => Factory.UserInterface.TextBoxes.TextBox, false, 100));

            page.Add(new ParameterPageSeparator(null, 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_IGAV, Lang.GetString("Atstovas"), () => Factory.UserInterface.TextBoxes.TextBox, false, 230));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._POL_GARIST, Lang.GetString("GarantijosIstaiga"), () => Factory.UserInterface.TextBoxes.TextBox, false, 400));

            page.Add(new ParameterPageSeparator(Lang.GetString("BankuoseSpausdinami"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._POL_GUSE, Lang.GetString("GarantoRekvizitai"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._POL_LAPR, Lang.GetString("GarantijosApribojimai"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._POL_LMPR, Lang.GetString("MuitinesProcedura"), () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
        }

        /// <summary>
        /// Builds a new list of six fixed codes on each call; each code's caption comes from a
        /// lambda that looks up a Lang key, so the text follows the current language whenever it is
        /// shown.
        /// </summary>
        private UiModelPickerDescriptor GetListPicker()
        {
            List<EnumerationItem> list = new List<EnumerationItem>();
            list.Add(new EnumerationItem("BTAGAR", sender => Lang.GetString("BTATR")));
            list.Add(new EnumerationItem("BTAGA2", sender => Lang.GetString("BTAIM")));
            list.Add(new EnumerationItem("LAMANTI", sender => Lang.GetString("LAMTR")));
            list.Add(new EnumerationItem("LAMANT2", sender => Lang.GetString("LAMIM")));
            list.Add(new EnumerationItem("RESOGAR", sender => Lang.GetString("RESOTM")));
            list.Add(new EnumerationItem("RESOGA2", sender => Lang.GetString("RESOIM")));
            // The enum combo-box picker is created directly from the list and is returned without
            // an Initialize call.
            ComboBoxControl.EnumComboBoxUiModelPicker picker = new ComboBoxControl.EnumComboBoxUiModelPicker(list);
            return picker;
        }

        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker picker = new FontUiModelPicker();
            picker.Initialize(Factory);
            return picker;
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// The base refresh runs first, then the blank picker's enabled state is synced to the
        /// checkbox.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

            // Reads the checkbox's current value; for example, true enables the _PolBlank control
            // and false disables it, because Enabled is set to the value read.
            bool b = GetValue<bool>(module.lGaPo_KlaustiBlanko);
            if (b)
                page.ExecuteValueMember(module._PolBlank, item => item.Enabled = b);
            else
                page.ExecuteValueMember(module._PolBlank, item => item.Enabled = b);
        }
    }
}
