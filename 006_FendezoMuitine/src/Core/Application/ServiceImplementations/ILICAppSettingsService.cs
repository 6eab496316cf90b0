using muitine.server.Shared.Services.CloudHasp;

namespace Fendezo.Muitine.Core.Application.ServiceImplementations
{
    /// <summary>
    /// ILIC settings of the running program: the server address saved with the licence
    /// information.
    /// </summary>
    public class ILICAppSettingsService : ILICAppSettings
    {
        public string ServerAddress
        {
            get
            {
                var environment = MuitineApplication.Environment;
                var serverUrl = environment?.LicenceManager?.LicenceInfo?.ServerUrl;
                return string.IsNullOrWhiteSpace(serverUrl) ? environment?.MuitineServerAddress : serverUrl;
            }
        }

        public ILICParameters Parameters { get; } = new ILICParameters();
    }
}
