namespace Fendezo.Muitine.Server.Core.MySql
{
    /// <summary>
    /// Task that the server runs on its embedded database.
    /// </summary>
    public enum EmbeddedServerTask
    {
        FullPrepare
    }
}
