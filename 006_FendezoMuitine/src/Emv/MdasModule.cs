using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.Emv
{
    /// <summary>
    /// MDAS pranešimų modulis.
    /// </summary>
    public class MdasModule : ModuleEngine
    {
        public MdasModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Mdas")
        {
            PAR_WSADDRESS = Parameter(nameof(PAR_WSADDRESS), "");
        }

        public override bool IsActive => IsLicensed(Signatures.Mdas);

        public ParameterEngineCore<string> PAR_WSADDRESS { get; }
    }
}
