using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Settings of a customs system's connection (the EMV gateway, MDAS, NTKS), kept among the
    /// program's parameters under the settings class's name.
    /// </summary>
    public abstract class TraderParameters : OrmEntityRow, ITraderParameters
    {
        /// <summary>
        /// A proxy server is used.
        /// </summary>
        public bool IsProxyUsed { get; set; }

        /// <summary>
        /// Windows' own proxy settings are used.
        /// </summary>
        public bool ProxyWindows { get; set; }

        /// <summary>
        /// Local addresses go round the proxy.
        /// </summary>
        public bool ProxyBypass { get; set; }

        /// <summary>
        /// The trader's EORI number.
        /// </summary>
        public string Tin { get; set; }

        /// <summary>
        /// Thumbprint of the certificate messages are signed with.
        /// </summary>
        public string SignCert { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Seconds between checks for new messages.
        /// </summary>
        public int ListRefreshInterval { get; set; }

        public bool AutomaticRefresh { get; set; }

        public bool NewRecordsUp { get; set; }

        public bool IsActive { get; set; }

        public string CustomsOffice { get; set; }

        /// <summary>
        /// User code put into the numbers of messages.
        /// </summary>
        public string UserCodeForNumber { get; set; }

        public string ServiceAddress { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPassword { get; set; }

        public bool ShowDocumentInHTML { get; set; }

        /// <summary>
        /// Reads the stored settings.
        /// </summary>
        public void Initialize()
        {
            TraderParametersStorage.Load(this);
        }

        public virtual void SaveParameters()
        {
            TraderParametersStorage.Save(this);
        }

        /// <summary>
        /// Takes the connection settings of another customs system's parameters.
        /// </summary>
        public void FillFromTraderParameters(ITraderParameters source)
        {
            TraderParametersStorage.Copy(source, this);
        }
    }
}
