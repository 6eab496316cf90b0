using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class MdasRepresentativeData : OrmEntityRow
    {
        public bool IsExternal { get; set; }
    }
}
