namespace Fendezo.MDAS
{
    public class MDASCertificate
    {
        public bool m_lPrivateKeyRequired { get; set; }
    }
}
