/*
 * Defines the user-level settings of the ATR page captioned "Pildymas". Under two separators it
 * binds a text value to module.ATR_A13V, a font name chosen through a font picker to ATR_FontName,
 * and a bool to ATR_SpNum. The server and supervisor sections add nothing, and refreshing defers
 * entirely to the base class.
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
    public class PildymasATRParametersPageData : ParametersPageData
    {
        private CustomsModule module;


        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        public PildymasATRParametersPageData()
            : base()
        {


        }

        /// <summary>
        ///Initializes a new instance.
        /// </summary>
        /// <param name="rootNode">Hosting treeview root node instance.</param>
        public PildymasATRParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "ATR", Lang.GetString("Pildymas"))
        {
            // The `as` cast leaves module null when the environment's CustomsModule is not a
            // CustomsModule, and the parameterless constructor never sets it.
            this.module = this.Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));
            page.Add(new ParameterValueUiModelControl<string>(this.Factory, module.ATR_A13V, Lang.GetString("T13Vieta"), () => this.Factory.UserInterface.TextBoxes.TextBox, true));
            page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));
            // The font name is edited through the font picker wrapped by the base class's
            // GetPickerBindableControl instead of a plain text box.
            page.Add(new ParameterValueUiModelControl<string>(this.Factory, module.ATR_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false));
            page.Add(new ParameterValueUiModelControl<bool>(this.Factory, module.ATR_SpNum, Lang.GetString("SpausdintiATR"), null, false));
        }

        /// <summary>
        /// Creates and initializes a new FontUiModelPicker with this page's factory on every call.
        /// </summary>
        private UiModelPickerDescriptor GetFontPicker()
        {
            FontUiModelPicker picker = new FontUiModelPicker();
            picker.Initialize(this.Factory);

            return picker;
        }
        /// <summary>
        /// No server-level or supervisor-level settings exist on this page.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        { }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Adds no behaviour of its own; it only forwards to the base refresh.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }
    }
}
