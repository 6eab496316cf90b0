using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;

namespace Fendezo.Muitine.Emv.Messages
{
    /// <summary>
    /// The picker of the certificate MDAS messages are signed with.
    /// </summary>
    public class MdasCertificateUiModelPicker : CertificatesUiModelPicker
    {
    }
}
