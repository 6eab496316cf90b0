using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class MdasParameters : OrmEntityRow, ITraderParameters
    {
        public bool IsActive { get; set; }
    }
}
