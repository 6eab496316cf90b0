/*
 * Exposes the application's static environment through the environment service interface, read on
 * each access.
 */
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class MuitineEnvironmentService : IEnvironmentService
    {
        public ApplicationEnvironmentCore Environment => MuitineApplication.Environment;
    }
}
