namespace Fendezo.Muitine.Mdas
{
    public class MdasCertificateChecker
    {
        public bool IsError { get; set; }

        public bool ThrowsException { get; set; }
    }
}
