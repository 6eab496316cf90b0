namespace Fendezo.Muitine.Core.Application.Server.Core.Application
{
    /// <summary>
    /// The server's IMainApplicationService under the name the main program's runner registers.
    /// </summary>
    public interface IMainApplicationService : Fendezo.Muitine.Server.Core.Application.IMainApplicationService
    {
    }
}
