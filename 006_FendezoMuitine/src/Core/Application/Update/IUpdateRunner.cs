namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Installs a downloaded version once the program has closed.
    /// </summary>
    public interface IUpdateRunner
    {
        void Start(MuitineEnvironment environment, string installerFileName);
    }
}
