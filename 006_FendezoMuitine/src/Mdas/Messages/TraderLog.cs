using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class TraderLog : OrmEntityRow
    {
        public string LRN { get; set; }

        public string MRN { get; set; }

        public string cbdidnr { get; set; }

        public string clrnnum { get; set; }

        public string cmrnnum { get; set; }
    }
}
