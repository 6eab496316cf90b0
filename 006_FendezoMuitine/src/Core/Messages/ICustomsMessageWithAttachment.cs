namespace Fendezo.Muitine.Core.Messages
{
    public interface ICustomsMessageWithAttachment
    {
    }
}
