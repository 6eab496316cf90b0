using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Dtar
{
    public abstract class DtarTable : OrmEntityRow
    {
    }
}
