namespace Fendezo.MDAS
{
    /// <summary>
    /// What a call of the MDAS web service needs: the service's address.
    /// </summary>
    public class MDASRequest
    {
        public string WSSystemAddr { get; set; }
    }
}
