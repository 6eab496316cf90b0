using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Microsoft.Extensions.Logging;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// A data task whose work is asynchronous (RunActionAsync); Run waits for it.
    /// </summary>
    public abstract class AsyncDataTaskRunner : SimpleDataTaskRunner
    {
        protected AsyncDataTaskRunner(ApplicationEnvironmentCore environment, bool throwsException = true, ILogger logger = null)
            : base(environment, throwsException)
        {
            Logger = logger;
        }

        protected abstract Task RunActionAsync();

        protected override void RunAction()
        {
            Task.Run(() => RunActionAsync()).GetAwaiter().GetResult();
        }
    }
}
