using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Which trader log messages a gateway run reads: of one customs system, and of one
    /// declaration by LRN and MRN when they are set.
    /// </summary>
    public class TraderMessagesFilter
    {
        public bool IsSynchronizeFilter { get; set; }

        public CustomsSystemName CustomsSystem { get; set; }

        public string Lrn { get; set; }

        public string Mrn { get; set; }
    }
}
