/*
 * Parameters page of the Customs module, under "BdParametrai" and titled "Lamantinas", holding one
 * user-level string setting: the module's LamantinasAddress, labelled by the "Serveris" text and
 * edited in a text box taken from the factory.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Parameters;
    using static Fendezo.Klevas.Lang;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Parameters;

    using JetBrains.Annotations;

    public class LamantinasParametersPageData : ParametersPageData
    {
        private CustomsModule module;

        public LamantinasParametersPageData()
        {
        }

        public LamantinasParametersPageData([NotNull] ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdParametrai", GetString("Lamantinas"))
        {
            // DefineUserParameters reads LamantinasAddress through this reference, so Module must
            // be a CustomsModule.
            module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // The text box is passed as a delegate, so the control obtains it from the factory
            // itself instead of receiving a ready instance.
            page.Add(new ParameterValueUiModelControl<string>(
                                                              Factory,
                                                              module.LamantinasAddress,
                                                              GetString("Serveris"),
                                                              () => Factory.UserInterface.TextBoxes.TextBox,
                                                              true));
        }
    }
}
