namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// A customs message that carries a file.
    /// </summary>
    public interface ICustomsMessageWithAttachment
    {
        byte[] Attachment { get; }

        string AttachmentName { get; }
    }
}
