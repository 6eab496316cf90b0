using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// Išorinių užsakymų (CCloud) modulis.
    /// </summary>
    public class ExternalOrderModule : ModuleEngine
    {
        public ExternalOrderModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "ExternalOrder")
        {
            Factory = new ExternalOrderModuleFactory(modules);
            CCloudLogin = Parameter(nameof(CCloudLogin), "");
            CCloudMode = Parameter(nameof(CCloudMode), 0);
            CCloudPassword = Parameter(nameof(CCloudPassword), "");
        }

        public override bool IsActive => IsLicensed(Signatures.Cloud);

        public ParameterEngineCore<string> CCloudLogin { get; }
        public ParameterEngineCore<int> CCloudMode { get; }
        public ParameterEngineCore<string> CCloudPassword { get; }

        /// <summary>
        /// The order service kind picked in the internet parameters, which keep its transport: Soap
        /// (1) for CCaa, Rest (0, the default) for CCloud.
        /// </summary>
        public ExternalOrderApiMode ApiMode => (ExternalOrderApiMode)CCloudMode.Value == ExternalOrderApiMode.Soap ? ExternalOrderApiMode.CCaa : ExternalOrderApiMode.Cloud;
    }
}
