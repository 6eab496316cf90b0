namespace Fendezo.Muitine.Basic.Classification
{
    public class X509CertificateGenerator
    {
        public bool IsError { get; set; }
    }
}
