namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Root of muitine.config.json.
    /// </summary>
    public class MuitineJsonConfigRoot
    {
        public AppSettings AppSettings { get; set; }
    }
}
