namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Settings of a connection to a customs system through the EMV gateway.
    /// </summary>
    public interface ITraderParameters
    {
        bool IsProxyUsed { get; set; }

        bool ProxyWindows { get; set; }

        bool ProxyBypass { get; set; }

        string Tin { get; set; }

        string SignCert { get; set; }

        string User { get; set; }

        string Password { get; set; }

        int ListRefreshInterval { get; set; }

        bool AutomaticRefresh { get; set; }

        bool NewRecordsUp { get; set; }

        bool IsActive { get; set; }

        string CustomsOffice { get; set; }

        string UserCodeForNumber { get; set; }
    }
}
