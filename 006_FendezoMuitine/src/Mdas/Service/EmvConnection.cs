namespace Fendezo.Muitine.Mdas.Service
{
    /// <summary>
    /// The connection to the EMV gateway: its address.
    /// </summary>
    public class EmvConnection
    {
        public string Url { get; set; }
    }
}
