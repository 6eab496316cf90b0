namespace Fendezo.Muitine.Core.Application.Server
{
    /// <summary>
    /// Sign-in to the LAN server; the programs register MuitineServerClient under it.
    /// </summary>
    public interface IAuthenticationService
    {
    }
}
