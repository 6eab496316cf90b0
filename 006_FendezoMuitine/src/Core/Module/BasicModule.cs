/*
 * Module registered under the name "Basic"; its factory is built from the shared modules
 * controller.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// Klasifikatorių, vartotojo duomenų bazės ir parametrų modulis.
    /// </summary>
    public class BasicModule : ModuleEngine
    {
        public BasicModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Basic")
        {
            // The factory gets the same controller passed to the base constructor.
            Factory = new Fendezo.Muitine.Basic.Module.BasicModuleFactory(modules);
        }
    }
}
