using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Framework.Core.Application.DataDispatcher
{
    /// <summary>
    /// A data task over the modules' data (Mode says what it does), run in a progress form. A
    /// program's dispatcher does the work in RunAction.
    /// </summary>
    public abstract class ModuleDataDispatcher : SimpleDataTaskRunner
    {
        protected ModuleDataDispatcher(ApplicationEnvironmentCore environment) : base(environment)
        {
        }

        public ModuleDataDispatcherMode Mode { get; set; }

        /// <summary>
        /// Whose data is dispatched: the user's, the supervisor's (whole program) or the server's.
        /// </summary>
        public ParameterAccessType AccessType { get; set; }

        /// <summary>
        /// Width of the log lines, in characters.
        /// </summary>
        public int LogWidth { get; set; } = 80;

        /// <summary>
        /// How detailed the log is; 0 logs the steps only.
        /// </summary>
        public int LogLevel { get; set; }
    }
}
