using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class smgsarc1 : OrmEntityRow
    {
    }
}
