namespace Fendezo.Muitine.Core.Messages
{
    public class RegisterBAPcertificateUiModelForm
    {
    }
}
