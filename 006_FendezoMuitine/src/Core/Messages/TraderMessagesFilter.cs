namespace Fendezo.Muitine.Core.Messages
{
    public class TraderMessagesFilter
    {
        public bool IsSynchronizeFilter { get; set; }
    }
}
