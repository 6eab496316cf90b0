/*
 * Defines the user-level settings of the AirWayBill page captioned "Pildymas". Under two
 * separators it binds a text value to module.Air_Vieta and a font name, chosen through a font
 * picker, to Air_FontName. Server and supervisor sections are empty, and refreshing is left to the
 * base class.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Text;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    ///This page data class defines parameters located on a "Pildymas" page.
    /// </summary>
    public class PildymasAirParametersPageData : ParametersPageData
    {
        private CustomsModule module;


        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        public PildymasAirParametersPageData()
            : base()
        {


        }

        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        /// <param name="rootNode">Hosting treeview root node instance.</param>
        public PildymasAirParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "AirWayBill", Lang.GetString("Pildymas"))
        {
            // The `as` cast yields null when the environment's CustomsModule is not a
            // CustomsModule; the parameterless constructor leaves module unset.
            this.module = this.Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));
          
            page.Add(new ParameterValueUiModelControl<string>(this.Factory, module.Air_Vieta, Lang.GetString("Vieta"), () => this.Factory.UserInterface.TextBoxes.TextBox, true));
            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));
            // The font name is edited through a picker wrapped by GetPickerBindableControl rather
            // than through a text box.
            page.Add(new ParameterValueUiModelControl<string>(this.Factory, module.Air_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false));
        }

        /// <summary>
        /// Each call creates and initializes a new FontUiModelPicker with this page's factory.
        /// </summary>
        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker picker = new FontUiModelPicker();
            picker.Initialize(this.Factory);

            return picker;
        }

        /// <summary>
        /// This page defines no server-level or supervisor-level settings.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        { }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Only calls the base refresh.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }
    }
}
