using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.Cle.Module
{
    /// <summary>
    /// CLE modulis.
    /// </summary>
    public class CleModule : ModuleEngine
    {
        public CleModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Cle")
        {
            Factory = new CleModuleFactory(modules);
        }

        public override bool IsActive => IsLicensed(Signatures.Cle);
    }
}
