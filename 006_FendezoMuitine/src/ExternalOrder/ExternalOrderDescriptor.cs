using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderDescriptor : OrmEntityRow
    {
    }
}
