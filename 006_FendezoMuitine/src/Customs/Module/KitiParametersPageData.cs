/*
 * Parameters page for the Customs module, grouped under "BdParametrai" and titled with the
 * "Printing" text, that shows four boolean CustomsModule settings as value controls, each labelled
 * by a localized key. Only the user scope has members; server and supervisor scopes stay empty.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Parameters;
    using static Fendezo.Klevas.Lang;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Parameters;

    using JetBrains.Annotations;

    public class KitiParametersPageData : ParametersPageData
    {
        private CustomsModule module;

        public KitiParametersPageData()
        {
        }

        public KitiParametersPageData([NotNull] ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdParametrai", GetString("Printing"))
        {
            // DefineUserParameters reads four fields through this reference, so it depends on
            // Module being a CustomsModule.
            module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._lBD_PrnLrnBarkod, GetString("SpausdintiRegNr")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._spsd_bgrafa, GetString("SpausdintiB")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._Ld35b, GetString("Spausdinti35")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._lBDKPPrnMZymosDat, GetString("SpausdintiDatas")));
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }
    }
}
