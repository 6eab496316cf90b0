namespace Fendezo.Muitine.Core.Support
{
    public class SupportMailMessage
    {
    }
}
