namespace Fendezo.Muitine.Emv.Messages
{
    public class MdasCertificateUiModelPicker
    {
    }
}
