namespace Fendezo.Muitine.Mdas.Messages
{
    public class TraderLogMessages
    {
        public bool EnableMessageDownload { get; set; }

        public bool IsExpanded { get; set; }

        public bool cattformat { get; set; }
    }
}
