namespace Fendezo.Muitine.Mdas.Service
{
    /// <summary>
    /// What a call of the EMV gateway needs.
    /// </summary>
    public class EmvRequest
    {
        public EmvConnection Connection { get; set; }
    }
}
