using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Klevas
{
    /// <summary>
    /// A part of the program with its own menu commands and parameters.
    /// </summary>
    public abstract class ModuleEngineCore
    {
        protected ModuleEngineCore(ApplicationEnvironmentCore environment, string key)
        {
            Environment = environment;
            Key = key;
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public string Key { get; private set; }

        /// <summary>
        /// Defines the module's menu bars and commands.
        /// </summary>
        public ModelCommandsFactoryCore Factory { get; protected set; }

        public virtual bool IsActive
        {
            get { return true; }
        }
    }
}
