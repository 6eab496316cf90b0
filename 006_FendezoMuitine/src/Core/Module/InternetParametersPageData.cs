/*
 * Defines the user-level internet parameters page: the global timeout, the proxy settings and the
 * external order API address, mode and credentials. Server and supervisor pages stay empty.
 * RefreshUserParameters enables fields from the current values. The proxy fields follow the
 * proxy-use flag. The mode is enabled only when an API address is given, and the login and
 * password only when the address is given and the mode is Soap.
 */
using System.Collections.Generic;
using Fendezo.Klevas.Core.Parameters;
using static Fendezo.Klevas.Lang;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.ExternalOrder;

namespace Fendezo.Muitine.Core.Module
{
    public class InternetParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        /// <summary>
        /// Set only by the rootNode constructor, so with the parameterless constructor it stays
        /// null.
        /// </summary>
        private CoreModule module;
        /// <summary>
        /// Resolved anew on each access. It is null when module is not a ModuleEngine or when any
        /// step of the chain is missing.
        /// </summary>
        private ExternalOrderModule ccloudModule => (module as ModuleEngine)?.MuitineEnvironment?.ExternalOrderModule;

        public InternetParametersPageData() : base() { }

        /// <summary>
        /// Hands the base the UI factory, the core module, the page key and the localized title.
        /// </summary>
        public InternetParametersPageData(ParametersModuleTree rootNode) : base(rootNode, Fendezo.Klevas.Core.Application.UiSystem.Instance.Factory, MuitineApplication.Environment.CoreModule, "PagrindiniaiParametrai", GetString("InternetNustatymai"))
        {
            module = Module as CoreModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(null, 2));
            // The timeout has no caption, and gotoNewLine false puts the next control, the
            // captioned Global value, on the same row.
            page.Add(new ParameterValueUiModelControl<int>(Factory,
                module._IT_GlobalTimeout,
                null,
                () => Factory.UserInterface.NumberBoxes.IntegerTextBox, gotoNewLine: false, uiControlWidth: 45));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                module.Global,
                GetString("LaikasWeb"),
                () => Factory.UserInterface.TextBoxes.CaptionTextBox, gotoNewLine: false));
            page.Add(new ParameterPageSeparator());

            page.Add(new ParameterPageSeparator(GetString("Proxy")));
            // This flag decides whether the three proxy fields below are enabled.
            page.Add(new ParameterValueUiModelControl<bool>(Factory,
                module._IT_ProxyUse,
                GetString("NaudojamasProxy")));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                module._IT_ProxyAdress,
                GetString("Adresas"),
                () => Factory.UserInterface.TextBoxes.TextBox));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                module._IT_ProxyUserN,
                GetString("ProxyUser"),
                () => Factory.UserInterface.TextBoxes.TextBox));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                module._IT_ProxyUserP,
                GetString("ProxyPassword"),
                () => Factory.UserInterface.TextBoxes.PasswordTextBox));

            page.Add(new ParameterPageSeparator(GetString("CCCloud")));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                module.PAR_CCLOUDAPIURL,
                GetString("Adresas"),
                () => Factory.UserInterface.TextBoxes.TextBox, uiControlWidth: 400, dropDownWidth: true));
            page.Add(new ParameterPageSeparator(null, 3));

            // Stores an int chosen through a combo picker. The lambda builds a new picker each
            // time a control is requested.
            page.Add(new ParameterValueUiModelControl<int>(Factory,
                ccloudModule.CCloudMode,
                GetString("Mode"),
                () => GetPickerBindableControl(GetModePicker()), uiControlWidth: 70));

            // With gotoNewLine false, login and password sit side by side, each 150 wide.
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                ccloudModule.CCloudLogin,
                GetString("Vartotojas"),
                () => Factory.UserInterface.TextBoxes.TextBox, gotoNewLine: false, uiControlWidth: 150));
            page.Add(new ParameterValueUiModelControl<string>(Factory,
                ccloudModule.CCloudPassword,
                GetString("Slaptazodis"),
                () => Factory.UserInterface.TextBoxes.PasswordTextBox, gotoNewLine: false, uiControlWidth: 150));
        }

        private Klevas.Core.Controls.UiModelPickerDescriptor GetModePicker()
        {
            // Maps each ExternalOrderApiMode value, cast to int, to the caption shown in the combo
            // box.
            var items = new List<Klevas.Core.Utilities.EnumerationItem>();
            items.Add(new Klevas.Core.Utilities.EnumerationItem((int)ExternalOrderApiMode.Rest, sender => "CCloud"));
            items.Add(new Klevas.Core.Utilities.EnumerationItem((int)ExternalOrderApiMode.Soap, sender => "CCaa"));

            var pickerControl = new Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(items);
            return pickerControl;
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page) { }
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page) { }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            // The base refresh runs first, so these enabled states are applied on top of it.
            base.RefreshUserParameters(page);

            var proxyUse = GetValue(module._IT_ProxyUse);

            if (proxyUse)
            {
                page.ExecuteValueMember(module._IT_ProxyAdress, item => item.Enabled = true);
                page.ExecuteValueMember(module._IT_ProxyUserN, item => item.Enabled = true);
                page.ExecuteValueMember(module._IT_ProxyUserP, item => item.Enabled = true);
            }
            else
            {
                page.ExecuteValueMember(module._IT_ProxyAdress, item => item.Enabled = false);
                page.ExecuteValueMember(module._IT_ProxyUserN, item => item.Enabled = false);
                page.ExecuteValueMember(module._IT_ProxyUserP, item => item.Enabled = false);
            }

            // An address made only of whitespace counts as not given. For example, "  " disables
            // the mode, login and password whatever the mode value is.
            var given = !string.IsNullOrWhiteSpace(GetValue(module.PAR_CCLOUDAPIURL));
            // Only 1 maps to Soap, and any other stored value is treated as Rest. For example,
            // with an address given, 1 enables the login and password, while 0 disables them.
            var mode = GetValue(ccloudModule.CCloudMode) == 1 ? ExternalOrderApiMode.Soap : ExternalOrderApiMode.Rest;
            if (given)
            {
                page.ExecuteValueMember(ccloudModule.CCloudMode, item => item.Enabled = true);
                if (mode == ExternalOrderApiMode.Soap)
                {
                    page.ExecuteValueMember(ccloudModule.CCloudLogin, item => item.Enabled = true);
                    page.ExecuteValueMember(ccloudModule.CCloudPassword, item => item.Enabled = true);
                }
                else
                {
                    page.ExecuteValueMember(ccloudModule.CCloudLogin, item => item.Enabled = false);
                    page.ExecuteValueMember(ccloudModule.CCloudPassword, item => item.Enabled = false);
                }
            }
            else
            {
                page.ExecuteValueMember(ccloudModule.CCloudMode, item => item.Enabled = false);
                page.ExecuteValueMember(ccloudModule.CCloudLogin, item => item.Enabled = false);
                page.ExecuteValueMember(ccloudModule.CCloudPassword, item => item.Enabled = false);
            }
        }
    }
}
