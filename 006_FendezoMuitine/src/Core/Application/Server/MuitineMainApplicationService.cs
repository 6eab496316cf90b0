/*
 * Exposes the application id and version of the static environment; both are null while no
 * environment is set.
 */
using Fendezo.Muitine.Core.Application.Server.Core.Application;
using System;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class MuitineMainApplicationService : IMainApplicationService
    {
        public string ApplicationId => MuitineApplication.Environment?.ApplicationId;

        public Version Version => MuitineApplication.Environment?.Version;
    }
}
