using Alranix.Muitine.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;

namespace Fendezo.Muitine.Core
{
    /// <summary>
    /// A Muitine module: its parameters, its menu factory and whether the licence enables it (the
    /// base modules are always active, the others need their signature in the licence).
    /// </summary>
    public abstract class ModuleEngine : ModuleEngineCore
    {
        protected ModuleEngine(MuitineEnvironment environment, MuitineModulesController modules, string key) : base(environment, key)
        {
            MuitineEnvironment = environment;
            Modules = modules;
        }

        public MuitineEnvironment MuitineEnvironment { get; }

        public MuitineModulesController Modules { get; }

        /// <summary>
        /// True when the checked licence holds one of the signatures.
        /// </summary>
        protected bool IsLicensed(params Signatures[] signatures)
        {
            var engine = MuitineEnvironment?.LicenceManager?.LicenceEngine;
            if (engine == null || !(MuitineEnvironment.LicenceManager.IsValid)) return false;

            foreach (var signature in signatures)
                if (engine.HasSignature(signature)) return true;
            return false;
        }

        /// <summary>
        /// A parameter of this module, kept per user in the module's group.
        /// </summary>
        protected ParameterEngineCore<T> Parameter<T>(string name, T defaultValue)
        {
            return new ParameterEngineCore<T>(MuitineEnvironment, name, defaultValue, "", Key);
        }
    }
}
