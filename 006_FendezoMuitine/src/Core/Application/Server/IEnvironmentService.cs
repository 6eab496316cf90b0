using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Core.Application.Server
{
    /// <summary>
    /// Gives services the environment of the running program.
    /// </summary>
    public interface IEnvironmentService
    {
        ApplicationEnvironmentCore Environment { get; }
    }
}
