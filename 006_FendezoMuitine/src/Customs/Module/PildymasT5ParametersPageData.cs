/*
 * Defines the user-level T5 parameter page of the customs module in three separated sections. The
 * first holds a text box for the T5_T110V default, the second two check boxes, and the third a
 * single check box. All four controls bind to properties of the CustomsModule obtained from the
 * base Module in the one-argument constructor. The server and supervisor levels add nothing, and
 * RefreshUserParameters only defers to the base, so no control here is enabled or disabled by
 * another.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Customs.Module
{
    public class PildymasT5ParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        private CustomsModule module;
        public PildymasT5ParametersPageData()
        {

        }

        /// <summary>
        /// Passes the identifier "T5" and the localized Pildymas caption to the base. The module
        /// field depends on the base Module being a CustomsModule; otherwise the cast yields null.
        /// </summary>
        public PildymasT5ParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "T5", Lang.GetString("Pildymas"))
        {
            module = Module as CustomsModule;
        }
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));
            // Only the caption and the text box delegate are given here, while the check box rows
            // below also pass a flag and a number.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.T5_T110V, Lang.GetString("T110Vieta"), () => Factory.UserInterface.TextBoxes.TextBox));

            page.Add(new ParameterPageSeparator(Lang.GetString("Pildymas"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.T5_T103V, Lang.GetString("IvedusPrekeAuto"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 250) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._lT5_L312Pav3eil, Lang.GetString("T3Eilutes"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 250) { HasCaption = true });


            page.Add(new ParameterPageSeparator(Lang.GetString("PerkelimasIsKitu"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.T5_BL1060, Lang.GetString("TikZemesUkio"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 250) { HasCaption = true });

          
        }
        /// <summary>
        /// Builds a new FontUiModelPicker initialized with Factory.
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
            // Only the base refresh runs, and none of this page's bound members have their enabled
            // state changed here.
            base.RefreshUserParameters(page);




        }


    }

}
