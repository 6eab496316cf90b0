/*
 * Sets up the module under the name "SVS" with the factory from the Dtar namespace, and reports it
 * active only while the license holds the SVS signature.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.SVS
{
    /// <summary>
    /// SVS sandėlių sistemos modulis.
    /// </summary>
    public class SVSModule : ModuleEngine
    {
        public SVSModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "SVS")
        {
            Factory = new Fendezo.Muitine.Dtar.SVSModuleFactory(modules);
        }

        public override bool IsActive => IsLicensed(Signatures.SVS);
    }
}
