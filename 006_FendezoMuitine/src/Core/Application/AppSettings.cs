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

        /// <summary>
        /// The SMTP server (and its port, 0 for 25) that support mails are sent through, and the
        /// support's address they are sent to.
        /// </summary>
        public string SupportMailServer { get; set; }

        public int SupportMailPort { get; set; }

        public string SupportMailAddress { get; set; }

        /// <summary>
        /// Address of the system the IMDAS updater takes the declarations from.
        /// </summary>
        public string IMdasDataSourceAddress { get; set; }

        /// <summary>
        /// Address of the vehicle register whose search page the car form's look-up opens.
        /// </summary>
        public string VehicleRegisterAddress { get; set; }

        /// <summary>
        /// Address of the customs BAP site, which the certificate wizard takes its request template
        /// from and opens to have the request signed.
        /// </summary>
        public string BapAddress { get; set; }
    }
}
