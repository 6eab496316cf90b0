namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// "AppSettings" section of muitine.config.json.
    /// </summary>
    public class AppSettings
    {
        public int MaxSqlConnections { get; set; }

        /// <summary>
        /// MySQL connection string of the program's database.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Address of the site the program downloads its updates and classifications from.
        /// </summary>
        public string UpdatesAddress { get; set; }

        /// <summary>
        /// Address of the Muitine LAN server, used when the licence names none.
        /// </summary>
        public string MuitineServerAddress { get; set; }
    }
}
