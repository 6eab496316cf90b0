using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Emv.Messages
{
    public class NtksParameters : OrmEntityRow, ITraderParameters
    {
        public bool IsActive { get; set; }
    }
}
