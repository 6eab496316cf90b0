namespace Fendezo.Muitine.Core.Messages
{
    public class CustomsMessagePdfCreator
    {
        public bool ThrowsException { get; set; }
    }
}
