namespace muitine.server.Shared.Services.CloudHasp
{
    /// <summary>
    /// Where the cloud licence is checked and with which parameters.
    /// </summary>
    public interface ILICAppSettings
    {
        string ServerAddress { get; }

        ILICParameters Parameters { get; }
    }
}
