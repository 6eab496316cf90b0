using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// The environment's user interface side: the UI system and the program's commands factory,
    /// from which the menu is built.
    /// </summary>
    public class ApplicationCore
    {
        public ApplicationCore(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public ModelCommandsFactoryCore CommandsFactory { get; private set; }

        public bool IsWebApplication { get; private set; }

        public bool IsMdiApplication { get; private set; }

        /// <summary>
        /// Starts the UI system on the calling thread with the factory and keeps the commands
        /// factory for the menu.
        /// </summary>
        public void InitializeUiSystem(Factory factory, ModelCommandsFactoryCore commandsFactory, bool isWebApplication, bool isMdiApplication)
        {
            CommandsFactory = commandsFactory;
            IsWebApplication = isWebApplication;
            IsMdiApplication = isMdiApplication;
            UiSystem.Initialize(factory);
        }
    }
}
