using System.Collections.Generic;
using System.Linq;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas
{
    /// <summary>
    /// The program's modules, in the order they were added.
    /// </summary>
    public abstract class ModulesControllerCore
    {
        protected ModulesControllerCore(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
            List = new List<ModuleEngineCore>();
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public List<ModuleEngineCore> List { get; private set; }

        public void Add(ModuleEngineCore module)
        {
            List.Add(module);
        }

        /// <summary>
        /// The first module of that type, or null.
        /// </summary>
        public T Get<T>() where T : ModuleEngineCore
        {
            return List.OfType<T>().FirstOrDefault();
        }
    }
}
