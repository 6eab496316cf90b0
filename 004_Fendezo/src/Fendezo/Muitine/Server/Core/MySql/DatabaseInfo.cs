namespace Fendezo.Muitine.Server.Core.MySql
{
    /// <summary>
    /// The server's database as sqlserver/data/databaseinfo.json describes it.
    /// </summary>
    public class DatabaseInfo
    {
        public string Host { get; set; }

        public int? Port { get; set; }

        public string Schema { get; set; }

        public string RootPassword { get; set; }
    }
}
