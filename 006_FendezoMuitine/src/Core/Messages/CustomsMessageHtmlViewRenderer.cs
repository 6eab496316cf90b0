namespace Fendezo.Muitine.Core.Messages
{
    public class CustomsMessageHtmlViewRenderer
    {
        public bool ThrowsException { get; set; }
    }
}
