using System;

namespace Fendezo.Muitine.Server.Core.Application
{
    /// <summary>
    /// What services need to know about the program they run in.
    /// </summary>
    public interface IMainApplicationService
    {
        string ApplicationId { get; }

        Version Version { get; }
    }
}
